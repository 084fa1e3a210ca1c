using SQLite;

namespace MyProgress.Model
{
    /// <summary>
    /// Class Annotation for controll annotation
    /// </summary>
    [Table("Annotation")]
    public class Annotation
    {
        /// <summary>
        /// Properties
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        /// <summary>
        /// Title and Text have no constraints, so either may be null when stored.
        /// </summary>
        public string Title { get; set; }
        public string Text { get; set; }
    }
}
