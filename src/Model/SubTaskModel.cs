/*
 * Maps one subtask to a SQLite row tied to its task by TaskModelID; new ones start incomplete and
 * not current.
 */
using SQLite;
using System;

namespace MyProgress.Model
{
    [Table("SubTaskModel")]
    public class SubTaskModel
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string Name { get; set; }
        public bool Completed { get; set; }
        public int TaskModelID { get; set; }
        public DateTime DateCreate { get; set; }
        public DateTime DateUpdate { get; set; }
        public bool IsCurrent { get; set; }

        public SubTaskModel()
        {
            Completed = false;
            IsCurrent = false;
            // Each read of DateTime.Now is separate, so the two stamps may differ slightly.
            DateCreate = DateTime.Now;
            DateUpdate = DateTime.Now;
        }
    }
}
