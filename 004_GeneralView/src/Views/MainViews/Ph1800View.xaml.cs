namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Tab content of a Ph1800 device: the part diagram and the inverter and charger readings.
    /// </summary>
    public partial class Ph1800View : ModsViewBase
    {
        public Ph1800View()
        {
            InitializeComponent();
        }
    }
}
