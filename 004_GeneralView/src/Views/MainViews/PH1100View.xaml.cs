namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Tab content of a Ph1100 device: the part diagram (the core and the battery SOC) and the
    /// live readings.
    /// </summary>
    public partial class PH1100View : ModsViewBase
    {
        public PH1100View()
        {
            InitializeComponent();
        }
    }
}
