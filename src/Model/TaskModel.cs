/*
 * SQLite-mapped task row, linked to a project by ProjectID. Its progress is computed from subtasks
 * fetched through a new Access on each call.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyProgress.Model
{
    [Table("TaskModel")]
    public class TaskModel
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public string Name { get; set; }

        public int ProjectID { get; set; }

        public double PorcentValue { get; set; }

        public double Calculate()
        {
            var subtasks = GetSubTaskModels();

            // Without this check, 0/0 in double would give NaN. With 2 of 3 subtasks completed,
            // the method returns about 66.67.
            if (subtasks.Count == 0)
                return 0.0;

            return
                Convert.ToDouble(subtasks.Count(a => a.Completed))
                / Convert.ToDouble(subtasks.Count) * 100;
        }

        public List<SubTaskModel> GetSubTaskModels()
        {
            var dal = new DAL.Access();
            return 
                dal.Select<SubTaskModel>()
                .Where(a => a.TaskModelID == this.ID)
                .ToList();
        }
    }
}
