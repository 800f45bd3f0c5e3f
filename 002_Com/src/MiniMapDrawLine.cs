/*
 * Opens a GL line batch after the attached camera renders, letting MapResponse.CreatMapLineWithUI
 * emit vertices while the flag isClearLine is false.
 */
using UnityEngine;

public class MiniMapDrawLine : MonoBehaviour
{
    private Material mat;
    private Shader shader;
    public static bool isClearLine = false;
    void Awake()
    {
        shader = Shader.Find("Sprites/Default");   //合批
        mat = new Material(shader);

    }

    private void OnPostRender()
    {
        GL.PushMatrix();
        mat.SetPass(0);
        // LoadOrtho maps vertices to 0..1 viewport coordinates, so any GL.Vertex calls made before
        // GL.End are drawn as screen-space line pairs.
        GL.LoadOrtho();
        GL.Begin(GL.LINES);


        if (isClearLine == false && FindObjectOfType<MapResponse>() != null)
        {
            FindObjectOfType<MapResponse>().CreatMapLineWithUI();
        }

        GL.End();
        GL.PopMatrix();
    }
}
