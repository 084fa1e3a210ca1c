namespace MyProgress.Model
{
    /// <summary>
    /// Item types sent on "TypeItem", telling the menu's ADD button what to add
    /// </summary>
    public static class EItemType
    {
        public const int Project = 1;
        public const int SubTask = 3;
    }
}
