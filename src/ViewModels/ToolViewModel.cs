/*
 * Internal class with only an empty public constructor.
 */
namespace QuadeRex.ViewModels
{
     class ToolViewModel
    {
        public ToolViewModel()
        {
        }
    }
}
