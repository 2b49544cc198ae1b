using System.Windows.Media;

namespace CALMENO.Controls.Parts
{
    /// <summary>
    /// The generator part of VarDeviceStruGen. It behaves as the Ac part (State, AcCurrent, the
    /// sparks and the warning blink come from Ac) and only draws a round generator in place of the
    /// grid outline; Mask gets the same outline so the blink covers it.
    /// </summary>
    public class Generator : Ac
    {
        public Generator()
        {
            Grid.Data = Geometry.Parse("M0,20 A10,10 0 1 1 20,20 A10,10 0 1 1 0,20 Z");
            Mask.Data = Grid.Data;
        }
    }
}
