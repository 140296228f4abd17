namespace myBoard.Radio.BO
{
    public class RadioStation
    {
        public string Name { get; set; }

        public string StreamUrl { get; set; }

        public string WebSite { get; set; }
    }
}
