// Stand-in for the KGF map system plug-in: the minimap component, the message list type, and the
// namespaces scripts import.
using UnityEngine;

public class KGFMapSystem : MonoBehaviour
{
    float minimapSize = 1;

    /// <summary>The minimap's size as a share of the screen.</summary>
    public void SetMinimapSize(float size) => minimapSize = size;

    public float GetMinimapSize() => minimapSize;
}

public class KGFMessageList { }

namespace KGFMath { }
namespace KGFNavigation { }
namespace KGFScriptBot.Movement { }
