/**
 * DataChangedTypeUtils
 */
namespace QuadeRex.Utils
{
    /// <summary>
    /// Maps an integer change type: 0 none, 1 internal, 2 external; any other value makes all three
    /// checks false. The private constructor blocks instances.
    /// </summary>
    public class DataChangedTypeUtils
    {
        private DataChangedTypeUtils()
        {

        }

        public static bool IsNone(int type)
        {
            return (type == 0);
        }


        public static bool IsInternalChanged(int type)
        {
            return (type == 1);
        }

        public static bool IsExternalChanged(int type)
        {
            return (type == 2);
        }
    }
}
