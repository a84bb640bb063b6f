/*
 * Holds one public string field, DisplayText, with no behaviour.
 */
namespace Support2
{
    internal class RunPathLocator
    {
        public string DisplayText;
    }
}
