using UnityEngine;

namespace Prinovio
{
    /// <summary>
    /// A row of a table view. Rows that scroll out of view are kept and handed out again.
    /// </summary>
    public abstract class TableViewCell : MonoBehaviour
    {
    }
}
