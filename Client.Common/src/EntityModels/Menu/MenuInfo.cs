namespace Client.EntityModels.Menu
{
    /// <summary>
    /// A menu item; Tag names what it opens.
    /// </summary>
    public class MenuInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Header { get; set; }
        public object Tag { get; set; }
        public bool IsChecked { get; set; }
    }
}
