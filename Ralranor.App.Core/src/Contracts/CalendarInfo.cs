/*
 * Holds the title, location and description of a calendar entry, the value that
 * ICalendarExport.Export takes; Start and End can still be set but are marked obsolete.
 */
using System;

namespace Ralranor.App.Core.Contracts
{
    public class CalendarInfo
    {
        [System.Obsolete("This attribute is no longer used. It has to be removed")]
        public DateTime Start {get;set;}
        [System.Obsolete("This attribute is no longer used. It has to be removed")]
        public DateTime End {get;set;}
        public string Title {get;set;}
        public string Location {get;set;}
        public string Description {get;set;}
    }
}
