namespace Garnelia.Common
{
    /// <summary>
    /// Year range read from a file name by DateTimeTool.AmbilDurasiTahunIfValidFormat.
    /// </summary>
    public class DurasiTahun
    {
        public int DariTahun { get; set; }
        public int SampaiTahun { get; set; }
    }
}
