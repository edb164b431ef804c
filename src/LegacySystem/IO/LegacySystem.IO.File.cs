/*
 * Declares an empty File class in the LegacySystem.IO namespace.
 */
using System.IO;

namespace LegacySystem.IO
{
#region
    using UnityEngine;
    using UnityEngine.UI;
#endregion

    public class File
    {
    }
}
