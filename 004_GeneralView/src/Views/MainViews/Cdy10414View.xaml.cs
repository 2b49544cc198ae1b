namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Tab content of a Cdy10414 device: the part diagram and the inverter and charger readings.
    /// </summary>
    public partial class Cdy10414View : ModsViewBase
    {
        public Cdy10414View()
        {
            InitializeComponent();
        }
    }
}
