namespace Infrastructure.Concrete
{
    /// <summary>
    /// One block of consecutive registers read with a single function 03 request.
    /// </summary>
    public class SegmentData
    {
        public int DeviceId { get; set; }

        public int BeginAddress { get; set; }

        public int Length { get; set; }
    }
}
