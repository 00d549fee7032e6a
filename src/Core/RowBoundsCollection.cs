using System.Collections.Generic;
using System.Drawing;

namespace PrineVik.Core
{
    /// <summary>
    /// collection in grid bounds collection
    /// </summary>
    public class RowBoundsCollection : List<Rectangle>
    { }
}
