namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Tab content of a Ph1000 device: the part diagram and the live readings.
    /// </summary>
    public partial class PH1000View : ModsViewBase
    {
        public PH1000View()
        {
            InitializeComponent();
        }
    }
}
