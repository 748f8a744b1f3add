/*
 * Holds one touch function's id, display title and status value.
 */
namespace QuadeRex.Common.Models
{
    /// <summary>
    /// 触控功能
    /// </summary>
    public class TouchDto
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public int Status { get; set; }
    }
}
