using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using MyProgress.DAL;

namespace MyProgress.Model
{
    /// <summary>
    /// Project class.
    /// Identify a superior level in the TO DO
    /// </summary>
    [Table("Project")]
    public class Project
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string Name { get; set; }
        public double PorcentValue { get; set; }

        /// <summary>
        /// Check the total of subtask and the total of completed subtasks
        /// </summary>
        public double Calculate()
        {
            // The percentage counts subtasks across all tasks, so a task with many subtasks weighs
            // more than one with few.
            int totalSubTaskModels = 0;
            int totalSubTaskModelsCompleted = 0;
            List<TaskModel> taskModels = this.GetTaskModels();
            foreach (List<SubTaskModel> subtaskModels in taskModels.Select(a => a.GetSubTaskModels()))
            {
                foreach (SubTaskModel a in subtaskModels)
                {
                    totalSubTaskModels++;
                    if (a.Completed) totalSubTaskModelsCompleted++;
                }
            }
            //Generate a value of percentual value(0..100)
            return taskModels.Count == 0 || totalSubTaskModels == 0 ? 0 : Convert.ToDouble(totalSubTaskModelsCompleted) / Convert.ToDouble(totalSubTaskModels) * 100;
        }

        public List<TaskModel> GetTaskModels()
        {
            Access access = new Access();
            // Loads every task row and filters in memory, and each task then loads its own
            // subtasks.
            return access.Select<TaskModel>().Where(a => a.ProjectID == ID).ToList();
        }
    }
}
