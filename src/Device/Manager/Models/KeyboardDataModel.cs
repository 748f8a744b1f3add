/*
 * Declares an empty internal class with no fields or methods.
 */
namespace QuadeRex.Device.Manager.Models
{
    class KeyboardDataModel
    {
    }
}
