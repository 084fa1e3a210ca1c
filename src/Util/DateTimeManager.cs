using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace MyProgress.Util
{
    /// <summary>
    /// Classe manager that will manager the dates, parameter for to compare, etc
    /// </summary>
    public static class DateTimeManager
    {
        /// <summary>
        /// True when both values fall on the same calendar day; the time of day is ignored.
        /// </summary>
        public static bool Compare(DateTime dateTime1, DateTime dateTime2)
        {
            bool day = (dateTime1.Day == dateTime2.Day);
            bool month = (dateTime1.Month == dateTime2.Month);
            bool year = (dateTime1.Year == dateTime2.Year);

            return (day && month && year);
        }

        /// <summary>
        /// True when the value falls in the given month of the given year.
        /// </summary>
        public static bool Compare(DateTime dateTime1, int month, int year)
        {
            return (dateTime1.Month == month && dateTime1.Year == year);
        }

        public static bool Compare(DateTime dateTime1, DateTime dateTime2, DateTime dateTime3)
        {
            // Matches when dateTime1's calendar day lies from dateTime2's to dateTime3's, both
            // included, across month and year ends; the time of day is ignored.
            return (dateTime1.Date >= dateTime2.Date && dateTime1.Date <= dateTime3.Date);

        }

        public static string DayOfWeek(DayOfWeek day)
        {
            // Any value other than Sunday to Friday, including an undefined enum value, falls
            // through to "Sábado".
            if (day.ToString().Equals("Sunday"))
                return "Domingo";
            if (day.ToString().Equals("Monday"))
                return "Segunda-feira";
            if (day.ToString().Equals("Tuesday"))
                return "Terça-feira";
            if (day.ToString().Equals("Wednesday"))
                return "Quarta-feira";
            if (day.ToString().Equals("Thursday"))
                return "Quinta-feira";
            if (day.ToString().Equals("Friday"))
                return "Sexta-feira";
            else
                return "Sábado";
        }

        /// <summary>
        /// Expects 1 to 12; zero, negative or larger numbers all return "Dezembro".
        /// </summary>
        public static string Month(int month)
        {
            if (month == 1) return "Janeiro";
            if (month == 2) return "Fevereiro";
            if (month == 3) return "Março";
            if (month == 4) return "Abril";
            if (month == 5) return "Maio";
            if (month == 6) return "Junho";
            if (month == 7) return "Julho";
            if (month == 8) return "Agosto";
            if (month == 9) return "Setembro";
            if (month == 10) return "Outubro";
            if (month == 11) return "Novembro";
            else return "Dezembro";
        }

        public static string Week(DateTime dateTime1, DateTime dateTime2)
        {
            // Day and month without padding or year, e.g. 3 March to 9 March gives "3/3-9/3".
            return $"{dateTime1.Day}/{dateTime1.Month}-{dateTime2.Day}/{dateTime2.Month}";
        }
    }
}
