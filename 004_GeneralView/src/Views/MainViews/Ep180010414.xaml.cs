namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Tab content of an Ep180010414 device, which has no charger: the part diagram and the
    /// inverter readings.
    /// </summary>
    public partial class Ep180010414 : ModsViewBase
    {
        public Ep180010414()
        {
            InitializeComponent();
        }
    }
}
