// Stand-in for the graph plug-in's axis graph (WMG_Axis_Graph, WMG_Axis, WMG_Legend, WMG_Series):
// a graph holds its series, x-axis group labels and y-axis range; each series holds its point
// values and makes one point object (with an Image) per value under itself, and a data-labels
// object. The graph makes its legend in Start, after its own set-up, as the callers expect.
// Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WMG_Legend : MonoBehaviour { }

public class WMG_Axis
{
    public float AxisMinValue;
    public float AxisMaxValue;
}

public class WMG_Axis_Graph : MonoBehaviour
{
    public List<string> groups = new List<string>();
    public bool useGroups;
    public WMG_Axis yAxis = new WMG_Axis();
    public WMG_Legend legend;

    readonly List<WMG_Series> series = new List<WMG_Series>();

    void Start()
    {
        if (legend == null) legend = MakeChild("Legend").AddComponent<WMG_Legend>();
    }

    internal GameObject MakeChild(string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(transform, false);
        return go;
    }

    public WMG_Series addSeries()
    {
        WMG_Series s = MakeChild("Series" + series.Count).AddComponent<WMG_Series>();
        series.Add(s);
        return s;
    }

    /// <summary>Deletes the last series, if there is one.</summary>
    public void deleteSeries()
    {
        if (series.Count == 0) return;
        WMG_Series s = series[series.Count - 1];
        series.RemoveAt(series.Count - 1);
        Destroy(s.gameObject);
    }
}

public class WMG_Series : MonoBehaviour
{
    public List<Vector2> pointValues = new List<Vector2>();
    public bool UseXDistBetweenToSpace;
    public bool AutoUpdateXDistBetween;
    public bool ManuallySetXDistBetween;
    public float xDistBetweenPoints;
    public bool ManuallySetExtraXSpace;
    public float extraXSpace;
    public bool dataLabelsEnabled;
    public float linePadding;
    public float lineScale = 1f;
    public float pointWidthHeight;
    public Color lineColor = Color.white;
    public Color pointColor = Color.white;
    public GameObject dataLabelsParent;

    readonly List<GameObject> points = new List<GameObject>();

    void Awake()
    {
        dataLabelsParent = new GameObject("DataLabels");
        dataLabelsParent.transform.SetParent(transform, false);
    }

    /// <summary>The point objects, one per point value, made or dropped to match pointValues.</summary>
    public List<GameObject> getPoints()
    {
        while (points.Count > pointValues.Count)
        {
            Destroy(points[points.Count - 1]);
            points.RemoveAt(points.Count - 1);
        }
        while (points.Count < pointValues.Count)
        {
            var go = new GameObject("Point" + points.Count);
            go.transform.SetParent(transform, false);
            go.AddComponent<Image>().color = pointColor;
            points.Add(go);
        }
        for (int i = 0; i < points.Count; i++) points[i].transform.localPosition = pointValues[i];
        return points;
    }
}
