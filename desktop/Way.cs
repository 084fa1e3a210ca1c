using System;
using System.IO;
using MyProgress.DAL;

namespace MyProgress.Desktop
{
    /// <summary>
    /// Keeps the database in the user's local application data folder, creating the folder if
    /// needed.
    /// </summary>
    public class Way : IWay
    {
        public string GetWay(string FileNameDB)
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            return Path.Combine(folder, FileNameDB);
        }
    }
}
