/*
 * Overlay shown on a tile after the solver runs. It prints the common and special feature usage
 * counts as a short label. While the mouse is over it, it sends a per-feature breakdown to the
 * solver panel. Initialize must receive the tile's statistics before either text exists.
 */
using Assets.Scripts.Extensions;
using Assets.Scripts.Settings;
using Assets.Scripts.Solver.Datatypes;
using System.Text;
using UnityEngine;

public class TileStatisticBehaviour : MonoBehaviour
{
    public TextMesh mesh;

    private string _localStatistics;
    private string _mouseOverStatistics;
    private TileStatistics _tileStatistics;

    private void Start()
    {
        // Sorting is set on the MeshRenderer because TextMesh draws through that renderer.
        GetComponent<MeshRenderer>().sortingLayerName = SortingLayers.Foreground;
        GetComponent<MeshRenderer>().sortingOrder = 20;
    }

    public void Initialize(TileStatistics tileStatistics)
    {
        _tileStatistics = tileStatistics;
        CreateMouseOverText();
        CreateLocalText();
        transform.position = transform.position.WithZ(-5f);
    }

    private void CreateMouseOverText()
    {
        var sb = new StringBuilder();
        foreach (var kvp in _tileStatistics.UsagesOfSpecialFeatures)
        {
            // One line per feature; for example, a feature used 3 times shows its name, a colon
            // and a green 3.
            sb.AppendLine(string.Format("{0}: {1}", kvp.Key.ToString(), ColorizedParameter(kvp.Value.ToString(), Color.green.ToColor32())));
        }
        _mouseOverStatistics = sb.ToString();
    }

    private void CreateLocalText()
    {
        string specialFeatures;
        // Only a nonzero special count is colored; for example, 4 common and 2 special give "4/"
        // followed by a green 2, while 4 and 0 give "4/0".
        if (_tileStatistics.NumberOfUsagesForSpecialFeatures > 0)
        {
            specialFeatures = ColorizedParameter(_tileStatistics.NumberOfUsagesForSpecialFeatures.ToString(), Color.green.ToColor32());
        }
        else
        {
            specialFeatures = "0";
        }
        _localStatistics = string.Format("{0}/{1}", _tileStatistics.NumberOfUsagesForCommonFeatures, specialFeatures);
        mesh.text = _localStatistics;
    }

    private string ColorizedParameter(string param, Color32 color)
    {
        return string.Format("<color=#{0}>{1}</color>", color.ToHexRGB(), param);
    }

    /// <summary>
    /// Unity calls this only when the object has a collider the mouse can hit.
    /// </summary>
    private void OnMouseEnter()
    {
        SolverPanelBehaviour.Instance.SetHighlightedTileDetails(_mouseOverStatistics);
    }

    private void OnMouseExit()
    {
        // Leaving the tile clears the panel's detail text.
        SolverPanelBehaviour.Instance.SetHighlightedTileDetails(string.Empty);
    }
}
