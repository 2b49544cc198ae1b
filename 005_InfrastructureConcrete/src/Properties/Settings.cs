/*
 * Typed accessors over ApplicationSettingsBase. Each property reads and writes the base indexer
 * under its own name. The attributes give the property per-user scope and the default that applies
 * until a value has been saved.
 */
using System.Configuration;

namespace Infrastructure.Properties
{
    /// <summary>
    /// Application settings, stored per user by Save(). Setting a value raises PropertyChanged.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized; every
        /// caller shares this one object through Default.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        /// <summary>
        /// Seconds in test mode, minutes otherwise.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("5")]
        public int AutoSaveInterval
        {
            // The cast unboxes the stored value; the settings infrastructure converts the default
            // string "5" to the property's int type.
            get => (int)this[nameof(AutoSaveInterval)];
            set => this[nameof(AutoSaveInterval)] = value;
        }

        /// <summary>
        /// Seconds between two polls.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("2")]
        public int LoopInterval
        {
            get => (int)this[nameof(LoopInterval)];
            set => this[nameof(LoopInterval)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool WriteResultPopup
        {
            get => (bool)this[nameof(WriteResultPopup)];
            set => this[nameof(WriteResultPopup)] = value;
        }

        /// <summary>
        /// Written both by the application parameters window and by the Ep2000Pro dialog, so a
        /// change in one shows up in the other.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("60")]
        public int ShutdownCoolDown
        {
            get => (int)this[nameof(ShutdownCoolDown)];
            set => this[nameof(ShutdownCoolDown)] = value;
        }

        /// <summary>
        /// The property name is also the key in the stored settings, so renaming it would lose
        /// access to the values already saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool CanShutdownCouputer
        {
            get => (bool)this[nameof(CanShutdownCouputer)];
            set => this[nameof(CanShutdownCouputer)] = value;
        }
    }
}
