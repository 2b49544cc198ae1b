using Domin.Mods.AppUsed;

namespace Domin.Entities.AppUsed
{

    /// <summary>
    /// Entity holding a named Bit position together with a Type byte.
    /// </summary>
    public class AdressBit
    {public int Id { get; set; }
        public byte Type { get; set; }
        public int Bit { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Entity Framework and the grid editor create rows empty.
        /// </summary>
        public AdressBit()
        {
        }

        public AdressBit(RegisterType type, int bit, string name)
        {
            Type = (byte)type;
            Bit = bit;
            Name = name;
        }

    }

}
