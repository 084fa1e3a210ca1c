/*
 * Checks the app's rules apart from its pages: task and project percentages, date comparisons and
 * Portuguese names in DateTimeManager, and the text and colours of the card view models. A Session
 * is opened only where rows must be stored, and the date tests use none.
 */
using System;
using System.Linq;
using MyProgress.Model;
using MyProgress.Model.CardViewModel;
using MyProgress.Util;
using Xamarin.Forms;
using Xunit;

namespace MyProgress.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Adds a task with one subtask per flag, where true means completed, then stores the
        /// task's own Calculate result as its PorcentValue. With no flags the task has no subtasks.
        /// </summary>
        static TaskModel TaskWith(Session s, Project project, params bool[] completed)
        {
            var task = new TaskModel { Name = "Tarefa", ProjectID = project.ID };
            s.Db.Add(task);
            foreach (var done in completed)
                s.Db.Add(new SubTaskModel { Name = "Sub", TaskModelID = task.ID, Completed = done });
            task.PorcentValue = task.Calculate();
            s.Db.Update(task);
            return task;
        }

        [Fact]
        public void PercentagesFollowCompletedSubtasks()
        {
            using var s = new Session();
            var project = new Project { Name = "Casa" };
            s.Db.Add(project);
            // A project with no tasks, or only tasks without subtasks, gives 0.
            Assert.Equal(0, project.Calculate());

            var empty = TaskWith(s, project);
            Assert.Equal(0, empty.Calculate());
            Assert.Equal(0, project.Calculate());

            Assert.Equal(75, TaskWith(s, project, true, true, true, false).Calculate());
            TaskWith(s, project, false, false, false, false);
            // The project counts subtasks across all its tasks: 3 completed of 8 gives 37.5, not
            // the mean of the task percentages (0, 75, 0, which would be 25).
            Assert.Equal(37.5, project.Calculate());
        }

        [Fact]
        public void DatesCompareByDayMonthAndRange()
        {
            // Two dates match by calendar day, ignoring the time. A month and year must both
            // match.
            Assert.True(DateTimeManager.Compare(new DateTime(2026, 12, 13, 8, 0, 0), new DateTime(2026, 12, 13, 23, 0, 0)));
            Assert.False(DateTimeManager.Compare(new DateTime(2026, 12, 13), new DateTime(2025, 12, 13)));
            Assert.True(DateTimeManager.Compare(new DateTime(2025, 12, 1), 12, 2025));
            Assert.False(DateTimeManager.Compare(new DateTime(2026, 11, 30), 12, 2026));
            Assert.False(DateTimeManager.Compare(new DateTime(2025, 12, 1), 12, 2026));

            // A range matches by day from its start to its end inclusive, ignoring times of day,
            // across the month end here and the year end below.
            var monthEnd = (from: new DateTime(2026, 11, 28, 12, 0, 0), to: new DateTime(2026, 12, 5, 12, 0, 0));
            var yearEnd = (from: new DateTime(2026, 12, 29), to: new DateTime(2027, 1, 4));
            Assert.True(DateTimeManager.Compare(new DateTime(2026, 12, 1), monthEnd.from, monthEnd.to));
            Assert.True(DateTimeManager.Compare(new DateTime(2026, 11, 28, 8, 0, 0), monthEnd.from, monthEnd.to));
            Assert.True(DateTimeManager.Compare(new DateTime(2026, 12, 5, 20, 0, 0), monthEnd.from, monthEnd.to));
            Assert.False(DateTimeManager.Compare(new DateTime(2026, 11, 27), monthEnd.from, monthEnd.to));
            Assert.False(DateTimeManager.Compare(new DateTime(2026, 12, 6), monthEnd.from, monthEnd.to));
            Assert.True(DateTimeManager.Compare(new DateTime(2027, 1, 2), yearEnd.from, yearEnd.to));
            Assert.False(DateTimeManager.Compare(new DateTime(2026, 12, 28), yearEnd.from, yearEnd.to));
            Assert.False(DateTimeManager.Compare(new DateTime(2027, 1, 5), yearEnd.from, yearEnd.to));
        }

        [Fact]
        public void DatesHavePortugueseNames()
        {
            Assert.Equal(
                new[] { "Domingo", "Segunda-feira", "Terça-feira", "Quarta-feira", "Quinta-feira", "Sexta-feira", "Sábado" },
                Enum.GetValues<DayOfWeek>().Select(DateTimeManager.DayOfWeek));
            Assert.Equal(
                new[] { "Janeiro", "Fevereiro", "Março", "Abril", "Maio", "Junho", "Julho", "Agosto", "Setembro", "Outubro", "Novembro", "Dezembro" },
                Enumerable.Range(1, 12).Select(DateTimeManager.Month));
            // Week writes day/month for each end without leading zeros, joined by a dash.
            Assert.Equal("28/11-5/12", DateTimeManager.Week(new DateTime(2026, 11, 28), new DateTime(2026, 12, 5)));
        }

        [Fact]
        public void CardsShowProgressAndStatus()
        {
            using var s = new Session();
            var project = new Project { Name = "Casa", PorcentValue = 80 };
            s.Db.Add(project);
            var task = TaskWith(s, project, true, true, true, false);
            TaskWith(s, project, true);

            var projectCard = new CVProject(project);
            // The card shows the PorcentValue of 80 with one decimal, then completed over all
            // tasks. Only the task whose single subtask is done counts, hence (1/2). The card's
            // PorcentValue is the fraction 0.8.
            Assert.Equal(" 80.0%/100% (1/2)", projectCard.Porcent);
            Assert.Equal(0.8, projectCard.PorcentValue);
            var taskCard = new CVTaskModel(task);
            Assert.Equal(" 75.0%/100% (3/4)", taskCard.Porcent);
            Assert.Equal(0.75, taskCard.PorcentValue);

            var done = new CVSubTaskModel(new SubTaskModel { Name = "Sala", Completed = true });
            var open = new CVSubTaskModel(new SubTaskModel { Name = "Teto" });
            // Completed subtasks read Concluída in light green, open ones Em andamento in
            // orange-red.
            Assert.Equal(("Concluída", Color.LightGreen), (done.Status, done.Color));
            Assert.Equal(("Em andamento", Color.OrangeRed), (open.Status, open.Color));

            var current = new CVCurrentSubTask(new SubTaskModel { Name = "Rascunho" }, "Tese");
            // A current card appends the given project name in parentheses and keeps the open
            // status and colour.
            Assert.Equal(("Rascunho (Tese)", "Em andamento", Color.OrangeRed), (current.Name, current.Status, current.Color));
        }
    }
}
