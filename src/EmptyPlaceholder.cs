/*
 * Defines a stateless public class whose only member is an empty constructor.
 */
namespace Equalizer
{
    public class EmptyPlaceholder
    {
        public EmptyPlaceholder()
        {
        }
    }
}
