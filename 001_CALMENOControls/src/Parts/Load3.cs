namespace CALMENO.Controls.Parts
{
    /// <summary>
    /// The load part of VarDeviceStruGen. It is the Load part (State, LoadCurrent, sparks and
    /// warning blink) under the name that diagram places.
    /// </summary>
    public class Load3 : Load
    {
    }
}
