/*
 * Wraps one SQLite connection to the file whose path the platform's IWay service returns, makes
 * sure the four model tables exist, and offers generic read-all, insert, update and delete on it.
 * Each new Access opens its own connection, and the card view models and TaskModel create one per
 * operation.
 */
using MyProgress.Model;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace MyProgress.DAL
{
    public class Access
    {
        SQLiteConnection _connection;
        public Access()
        {
            var file = DependencyService.Get<IWay>().GetWay("database_progress.sql");

            _connection = new SQLiteConnection(file);
            _connection.CreateTable<SubTaskModel>();
            _connection.CreateTable<TaskModel>();
            _connection.CreateTable<Project>();
            _connection.CreateTable<Annotation>();
        }

        public List<T> Select<T>() where T : new()
        {
            return _connection.Table<T>().ToList();
        }

        public void Add(object entity)
        {
            _connection.Insert(entity);
        }

        public void Update(object entity)
        {
            _connection.Update(entity);
        }

        public void Delete(object entity)
        {
            _connection.Delete(entity);
        }
    }
}
