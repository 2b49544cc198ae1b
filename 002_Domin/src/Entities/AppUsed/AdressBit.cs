namespace Domin.Entities.AppUsed
{

    /// <summary>
    /// Entity holding a named Bit position together with a Type byte.
    /// </summary>
    public class AdressBit
    {public int Id { get; set; }
        public byte Type { get; set; }
        public int Bit { get; set; }
        public string Name { get; set; }

    }

}
