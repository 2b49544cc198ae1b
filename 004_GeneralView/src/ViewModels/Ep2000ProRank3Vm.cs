/*
 * Holds a current and a to-write Ep2000ProM as plain properties that raise no change
 * notifications.
 */
using Domin.Entities;
using Prism.Mvvm;

namespace GeneralView.ViewModels
{
    public class Ep2000ProRank3Vm : BindableBase
    {
        public Ep2000ProRank3Vm()
        {
        }

        public Ep2000ProM CurEp2000 { get; set; }

        public Ep2000ProM WriteEp2000 { get; set; }
    }
}
