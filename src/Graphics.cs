/*
 * Two procedural display helpers. Torus2D builds a flat ring mesh in the XY plane from an inner
 * radius, an outer radius and a side count, either on Awake or when Init supplies new radii and a
 * position. UVBar sets a shader offset and colour on one renderer through a MaterialPropertyBlock,
 * so the values apply to that renderer without editing the shared material.
 */
using UnityEngine;

public class Torus2D : BaseBehaviour
{
	[SerializeField] private Color color;
	[SerializeField] private float  outerRadius;
	[SerializeField] private float  innerRadius;
	[SerializeField, Range(3, 100)] private int    sides;
	[SerializeField] private MeshFilter meshFilter;
	[SerializeField] private bool       redrawAtAwake;

	protected override void Awake ()
	{
		base.Awake ();
		if (redrawAtAwake) Redraw ();
	}

	public void Init (float inRadius, float outRadius, Vector2 pos)
	{
		innerRadius = inRadius;
		outerRadius = outRadius;
		transform.position = pos;
		Redraw ();
	}

	private void Redraw()
	{
		// Holds sides+1 vertex pairs because the last pair repeats the first position, so u can
		// run from 0 to 1 without wrapping; sides = 4 gives 10 vertices and 24 triangle indices.
		var vertices = new Vector3[(sides + 1) * 2];
		var colors = new Color[vertices.Length];
		var uvs = new Vector2[vertices.Length];
		var triangles = new int[sides * 6];


		Mesh mesh = null;
		// Reuses the existing mesh and clears it first, instead of creating a new mesh on every
		// redraw.
		if (meshFilter.mesh == null)
		{
			mesh = new Mesh();
			meshFilter.mesh = mesh;
		}
		else
		{
			mesh = meshFilter.mesh;
			mesh.Clear();
		}

		int v = 0;
		float step = Mathf.PI * 2 / sides;


		for (int side = 0; side <= sides; side++)
		{
			// Angles start on +Y and run clockwise, because x uses sine and y uses cosine; inner
			// vertices get v = 1 and outer vertices get v = 0.
			vertices[v] = new Vector3(innerRadius * Mathf.Sin(side * step), innerRadius * Mathf.Cos(side * step));
			uvs[v] = new Vector2((float) side / sides, 1);
			vertices[v + 1] = new Vector3(outerRadius * Mathf.Sin(side * step), outerRadius * Mathf.Cos(side * step));
			uvs[v + 1] = new Vector2((float) side / sides, 0);
			colors[v] = colors[v + 1] = color;
			v += 2;
		}

		int vt = 0;
		v = 0;
		for (int side = 0; side < sides; side++)
		{
			// Each side forms two triangles from the inner-outer pair at v and the next pair: (v,
			// v+1, v+2) and (v+1, v+3, v+2).
			triangles[vt] = v + 0;
			triangles[vt + 1] = v + 1;
			triangles[vt + 2] = v + 2;
			triangles[vt + 3] = v + 1;
			triangles[vt + 4] = v + 3;
			triangles[vt + 5] = v + 2;
			vt += 6;
			v += 2;
		}

		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
	}
}
[ExecuteInEditMode]
public class UVBar : MonoBehaviour
{
    [SerializeField] private int segmentsCount;
    [SerializeField] private Renderer renderer;
    [SerializeField] private Color m_color;
    private MaterialPropertyBlock m_mpb;
    private MaterialPropertyBlock Mpb => m_mpb ?? (m_mpb = new MaterialPropertyBlock());
    private const string OFFSET_SHADER_VALUE = "_Offset";
    private static readonly int OFFSET_SHADER_ID = Shader.PropertyToID(OFFSET_SHADER_VALUE);
    private const string COLOR_SHADER_VALUE = "_Color";
    private static readonly int COLOR_SHADER_ID = Shader.PropertyToID(COLOR_SHADER_VALUE);
    public Color Color
    {
        get => m_color;
        set
        {
            m_color = value;
            // Reading the current block first keeps the _Offset value already set by SetProgress.
            renderer.GetPropertyBlock(Mpb);
            Mpb.SetColor(COLOR_SHADER_ID, m_color);
            renderer.SetPropertyBlock(Mpb);
        }
    }

    private void Awake()
    {
        // Falls back to the renderer on the same object when none is assigned.
        if (renderer == null)
        {
            renderer = GetComponent<Renderer>();
        }
    }

    public void SetProgress(float val) {
        renderer.GetPropertyBlock(Mpb);
        // The offset scales progress by the segment count: val 0.5 with 10 segments writes 5.
        Mpb.SetFloat(OFFSET_SHADER_ID, val * segmentsCount);
        renderer.SetPropertyBlock(Mpb);
    }

}
