using System.Windows;
using Domin.Entities;
using GeneralView.ViewModels;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ep3300TlvRank1View.xaml 的交互逻辑
    /// </summary>
    public partial class Ep3300TlvRank1View : Window
    {
        public Ep3300TlvRank1View()
        {
            InitializeComponent();
            // The shell opens this dialog without a view model.
            // Registers 31000-31099 of the model's list are written.
            DataContext = new WritableAttrsVm<Ep3300TlvM>(Ep3300TlvM.AffectedAttrs, 31000, 31099);
        }
    }
}
