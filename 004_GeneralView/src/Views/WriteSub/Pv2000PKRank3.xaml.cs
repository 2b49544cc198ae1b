using System.Windows;
using Domin.Entities;
using GeneralView.ViewModels;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Pv2000PKRank3.xaml 的交互逻辑
    /// </summary>
    public partial class Pv2000PKRank3 : Window
    {
        public Pv2000PKRank3()
        {
            InitializeComponent();
            // The shell opens this dialog without a view model.
            // Registers 31100-31199 of the model's list are written.
            DataContext = new WritableAttrsVm<Pv2000PkM>(Pv2000PkM.AffectedAttrs, 31100, 31199);
        }
    }
}
