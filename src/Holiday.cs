/*
 * Holds one holiday as a plain record of an ID, a day of the week, a date and a name, each behind
 * a get/set property with no checks, so any value, a null name included, is stored as given.
 */
using System;


namespace SalonDB
{
    public class Holiday
    {
        private int holiday_id;
        private DayOfWeek dayOfWeek;
        private DateTime date;
        private string nameOfHoliday;

        public int Holiday_id
        {
            set { holiday_id = value; }
            get { return holiday_id; }
        }
        public DayOfWeek DayOfWeek
        {
            set { dayOfWeek = value; }
            get { return dayOfWeek; }
        }
        public DateTime Date
        {
            set { date = value; }
            get { return date; }
        }
        public string NameOfHoliday
        {
            set { nameOfHoliday = value; }
            get { return nameOfHoliday; }
        }
    }
}
