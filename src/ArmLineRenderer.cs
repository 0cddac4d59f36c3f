/*
 * Each frame while Active, in edit mode too, stretches a line between two transforms and sets its
 * texture's horizontal tiling from their distance.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ArmLineRenderer : MonoBehaviour
{
    public bool Active;
    private float _adjustedXSize;
    public LineRenderer MyLineRenderer;
    public Transform MyPoint1;
    public Transform MyPoint2;
    public Texture MyTexture;
    public float XScaleFactor;
    private Material _lineRendererMaterial;

    private void Awake()
    {
        _lineRendererMaterial = MyLineRenderer.material;
    }

    [ExecuteInEditMode]
    private void Update()
    {
        if (!Active) return;

        _lineRendererMaterial.mainTexture = MyTexture;

        MyLineRenderer.SetPosition(0, MyPoint1.position);
        MyLineRenderer.SetPosition(1, MyPoint2.position);

        // Example: XScaleFactor 2 and a distance of 3 give an x scale of 6, so the texture repeats
        // along the line; the vertical scale is kept.
        _adjustedXSize = XScaleFactor * Mathf.Abs(Vector2.Distance(MyPoint1.position, MyPoint2.position));

        _lineRendererMaterial.mainTextureScale =
            new Vector2(_adjustedXSize, _lineRendererMaterial.mainTextureScale.y);
    }
}
