/*
 * Health-check result made of a success flag, a long timing value and error text.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Information
{
    public class DatabaseAliveResult
    {
        public bool Ok { get; set; }
        public long AllWsTime { get; set; }
        public string Errors { get; set; }
    }
}
