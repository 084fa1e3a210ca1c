/*
 * Pairs an item type with either a numeric item id or an arbitrary value; each constructor fills
 * one and leaves the other at 0 or null.
 */
namespace MyProgress.Model
{
    /// <summary>
    /// Class that will be used in "Message Center"
    /// </summary>
    public class Message
    {
        public Message(int typeItem, int idItem)
        {
            TypeItem = typeItem;
            IdItem = idItem;
            Value = null;
        }

        public Message(int typeItem, object value)
        {
            TypeItem = typeItem;
            IdItem = 0;
            Value = value;
        }

        public int TypeItem { get; set; }
        public int IdItem { get; set; }
        public object Value { get; set; }
    }
}
