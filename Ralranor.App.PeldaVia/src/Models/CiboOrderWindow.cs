/*
 * An order window with an id, a start kept as a string, a number of days and an active flag.
 * DoCopy takes the start before the days, which is not the declaration order.
 */
namespace Ralranor.App.PeldaVia.Models
{
    public class CiboOrderWindow
    {
        public long Id { get; set; }

        public int Days { get; set; }

        public bool Active { get; set; }

        public string Start { get; set; }

        internal CiboOrderWindow() { }

        public static CiboOrderWindow DoCopy(long id, string start, int days, bool active)
        {
            return new CiboOrderWindow()
            {
                Id = id,
                Start = start,
                Days = days,
                Active = active
            };
        }
    }
}
