/*
 * Platform service that maps a database file name to the path Access opens.
 */
namespace MyProgress.DAL
{
    public interface IWay
    {
        string GetWay(string FileNameDB);
    }
}
