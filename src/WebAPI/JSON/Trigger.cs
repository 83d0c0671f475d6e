/*
 * An event name paired with a numeric value for JSON messages.
 */
namespace TormeLia.WebAPI.JSON
{
    public class Trigger
    {
        public string evt { get; set; }
        public double value { get; set; }
    }
}
