using System.Windows;
using GeneralView.ViewModels;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ep2000ProRank1View.xaml 的交互逻辑
    /// </summary>
    public partial class Ep2000ProRank1View : Window
    {
        public Ep2000ProRank1View()
        {
            InitializeComponent();
            // The shell opens this dialog without a view model; the data comes from SendPortsObject.
            DataContext = new Ep2000ProRank1Vm();
            Closed += (s, e) => ((Ep2000ProRank1Vm)DataContext).SaveShutdownOptions();
        }
    }
}
