// Stand-ins for the HighlightingSystem, Paroxe.PdfRenderer and Mogoson.UCamera plug-ins: plain
// components that keep the state they are given and draw nothing.
using System.IO;
using UnityEngine;

namespace HighlightingSystem
{
    /// <summary>Keeps its highlight state: constant colour, flashing colours and frequency, occluder, see-through.</summary>
    public class Highlighter : MonoBehaviour
    {
        public bool constant, flashing, occluder, seeThrough;
        public Color constantColor, flashingColorMin, flashingColorMax;
        public float flashingFrequency;

        public void ConstantOnImmediate(Color color) { constant = true; constantColor = color; }
        public void FlashingOn(Color color1, Color color2, float freq)
        {
            flashing = true; flashingColorMin = color1; flashingColorMax = color2; flashingFrequency = freq;
        }
        public void FlashingOff() { flashing = false; }
        public void OccluderOn() { occluder = true; }
        public void SeeThroughOn() { seeThrough = true; }
        public void SeeThroughOff() { seeThrough = false; }
    }
}

namespace Paroxe.PdfRenderer
{
    /// <summary>Keeps the document it is given; a document that is not under StreamingAssets is reported.</summary>
    public class PDFViewer : MonoBehaviour
    {
        string fileName = "";
        public string FileName
        {
            get => fileName;
            set
            {
                fileName = value;
                if (!File.Exists(Path.Combine(Application.streamingAssetsPath, value))) Debug.LogError("PDFViewer: no document " + value);
            }
        }
    }
}

namespace Mogoson.UCamera
{
    /// <summary>Orbit camera: plain stand-in.</summary>
    public class AroundAlignCamera : MonoBehaviour { }

    /// <summary>Mouse pan camera: keeps its aim.</summary>
    public class MouseTranslate : MonoBehaviour { public Transform aimTrans; }
}
