/*
 * Builds a bar-graph mesh on a GameObject it creates itself and drives its look. Init adds the
 * renderer parts, picks a material and builds a 20-bar mesh through Rebuild. Update lays the
 * vertices out for the current mode, orientation, size and scale. Each bar owns four consecutive
 * vertices. Their colors carry a hue taken from a gradient plus a fill state: bars below the
 * current position get the high alpha, the rest the low alpha, and SetPosition rewrites only the
 * bars whose state changed. Init must run before any member that touches the mesh or material.
 */
using System;
using UnityEngine;


public class syvelinGui3dMeshBarGraph : syvelinIGui3dMeshBarGraph
{
    public GameObject				gameObject					{ get { return _obj; } }
    public Transform				transform					{ get { return _transform; } }
    public Vector3					size						{ get { return _size; }			set { _size = value; } }
	public Vector3					scale						{ get { return _scale; }		set { _scale = value; } }
	/// <summary>
	/// True when the renderer is disabled; toggling it hides or shows the graph without touching
	/// the mesh.
	/// </summary>
	public bool 					isTrasparent 				{ get { return !_meshRender.enabled; }	set { _meshRender.enabled = !value; } }
	public bool                		isEmpty						
	{ 
		get { return _isEmpty; }		
		set 
		{ 
			// Becoming empty clears the mesh through update_mesh. Becoming non-empty rebuilds with
			// the stored bar count, mode and orientation, restores the fill position and lays out
			// the vertices. Setting the same value does nothing.
			if(_isEmpty != value)
			{ 
				_isEmpty = value; 
				if(!_isEmpty)
				{
					// Rebuild calls SetPosition(0), which overwrites _lastPosition, so the
					// position is saved first and reapplied afterwards; otherwise toggling isEmpty
					// would leave the graph unfilled.
					float						position = _lastPosition;
					Rebuild(_barsCount, _eMode, _eOrientation);
					SetPosition(position);
				}
				update_mesh();
			}
		}
	}

	public Color					color						{ get { return _meshRender.material.color; }				set { _meshRender.material.color = value; } }
	public Color					alphaColor					{ get { return _meshRender.material.GetColor("_alphaColor"); }	set { _meshRender.material.SetColor("_alphaColor", value); } }
	public Color					maskColor					{ get { return _meshRender.material.GetColor("_maskColor"); }	set { _meshRender.material.SetColor("_maskColor", value); } }
	public float					maskColorWeight				{ get { return _meshRender.material.GetFloat("_maskColorWeight"); }		set { _meshRender.material.SetFloat("_maskColorWeight", value); } }
	public float					transparency				{ get { return _meshRender.material.GetFloat("_transparency"); }		set { _meshRender.material.SetFloat("_transparency", value); } }
	public Vector2[]				uv							{ get { return _meshFilter.mesh.uv; }						set { _meshFilter.mesh.uv = value; } }
	public Vector2[]				uv1							{ get { return _meshFilter.mesh.uv2; }						set { _meshFilter.mesh.uv2 = value; } }
	public Texture2D				texture						{ get { return _meshRender.material.GetTexture("_MainTex") as Texture2D; }		set { _meshRender.material.SetTexture("_MainTex", value); } }
	public WebCamTexture			textureWebCam				{ get { return _meshRender.material.GetTexture("_MainTex") as WebCamTexture; }	set { _meshRender.material.SetTexture("_MainTex", value); } }
	public RenderTexture			textureRender				{ get { return _meshRender.material.GetTexture("_MainTex") as RenderTexture; }	set { _meshRender.material.SetTexture("_MainTex", value); } }
	public Vector2  				textureSize					{ get { return _meshRender.material.GetTextureScale("_MainTex");	}		set { _meshRender.material.SetTextureScale("_MainTex", value); } }
	public Vector2  				textureOffset				{ get { return _meshRender.material.GetTextureOffset("_MainTex"); }			set { _meshRender.material.SetTextureOffset("_MainTex", value); } }



    public EBarGraphVisual			eMode						{ get { return _eMode; } }
	public EBarGraphOrientation		eOrientation				{ get { return _eOrientation; } }
	public int						barsCount					{ get { return _barsCount; } }
	/// <summary>
	/// Circle-mode fractions: the share of each angular slot left as gap, and the share of the
	/// radius the ring takes. update_mesh reads them, so changes show after the next Update.
	/// </summary>
	public float					barCircleSpace				{ get { return _barCircleSpace; }	set { _barCircleSpace = value; } }
	public float					barCircleSize				{ get { return _barCircleSize; }	set { _barCircleSize = value; } }
	public Mesh						mesh						{ get { return _meshFilter.mesh; } }


	private							GameObject					_obj;
    private							Transform					_transform;

    private							MeshFilter					_meshFilter;
    private							MeshRenderer				_meshRender;
    private							int							_stencil;

    private                			EBarGraphVisual				_eMode						= EBarGraphVisual.Square;
	private							EBarGraphOrientation		_eOrientation;
	private							int							_barsCount;
	/// <summary>
	/// Gap handed to the mesh factory, size.x / (2 * barsCount): for size.x 10 and 20 bars it is
	/// 0.25.
	/// </summary>
	private							float						_barSpace;
	private							float						_barCircleSpace				= 0.2f;
	private							float						_barCircleSize				= 0.3f;
	private							float						_minAlpha, _maxAlpha;
	private                			Color[]						_barsColors;
	private							float[]						_rangeColors;
	/// <summary>
	/// When true, update_colors computes no per-bar colors and writes the existing vertex colors
	/// back as they are.
	/// </summary>
	private                			bool						_averageColors				= true;
	/// <summary>
	/// Count of bars drawn at high alpha (bars 0 to _lastIndex - 1); SetPosition compares against
	/// it to find the bars that changed.
	/// </summary>
	private							int							_lastIndex;
	private							float						_lastPosition;




	private							bool 						_isEmpty;
	private							Vector3						_size						= Vector3.zero;
    private                			Vector3						_scale      				= Vector3.one;



    public syvelinGui3dMeshBarGraph(int stencil = 0)
	{
		_stencil = stencil;
	}
    public void Init()
    {
        _obj										= new GameObject("syvelinIGui3dMeshBarGraph");
        _transform									= _obj.transform;
        _meshFilter								    = _obj.AddComponent<MeshFilter>();
        _meshRender								    = _obj.AddComponent<MeshRenderer>();
        _meshRender.shadowCastingMode				= UnityEngine.Rendering.ShadowCastingMode.Off;
        _meshRender.receiveShadows					= false;
        _meshRender.useLightProbes					= false;
        _meshRender.reflectionProbeUsage			= UnityEngine.Rendering.ReflectionProbeUsage.Off;
        _meshRender.enabled							= true;

        switch(_stencil)
			{
				case 1:
				_meshRender.material					= syvelin.Unity.Gui.System.skin.rgbaUvStencil1Material;
				break; 
				default:
				_meshRender.material					= syvelin.Unity.Gui.System.skin.rgbaUvMaterial;	
				break;
			}

		_meshRender.material.SetTexture("_MainTex", null);
        // Builds 20 square horizontal bars; if size was not set before Init, the factory gets zero
        // width, height and spacing.
        Rebuild(20);
		SetDefaultColors();
    }
    public void Term()
    {
		_meshFilter.mesh.Clear();
		_meshFilter.mesh.RecalculateBounds();
		UnityEngine.Object.Destroy(_meshFilter.mesh);
		UnityEngine.Object.Destroy(_meshRender.material);
		_meshRender.material						= null;
    }

    /// <summary>
    /// Gets a mesh for nBars bars from the factory, passing it the unscaled size and the current
    /// mesh, then recolors it and resets the fill to zero. Vertex layout for the chosen mode and
    /// orientation happens only in update_mesh, so Update must follow.
    /// </summary>
    public void Rebuild(int nBars, EBarGraphVisual eMode = EBarGraphVisual.Square, EBarGraphOrientation eOrientation = EBarGraphOrientation.Horizontal)
    {
        // With _lastIndex at 0, update_colors gives every bar the low alpha, and the
        // SetPosition(0) below then finds no change and only resets _lastPosition.
        _lastIndex									= 0;
        _barsCount									= nBars;
        _eMode										= eMode;
		_eOrientation								= eOrientation;
        _barSpace									= _size.x / (_barsCount * 2);
        if(_isEmpty)
        {
            _meshFilter.mesh.Clear();
            _meshFilter.mesh.RecalculateBounds();
        }
        else
        {
            _meshFilter.mesh                        = syvelin.Unity.MeshFactory.CreateBarGraph(_size.x, _size.y, _barsCount, _barSpace, _meshFilter.mesh);
            _meshFilter.mesh.RecalculateBounds();
        }
		update_colors();
		SetPosition(0f);
	}
	/// <summary>
	/// Stores the new alpha limits even while empty. If either changed, rewrites every bar's alpha
	/// on its side of _lastIndex and leaves RGB untouched.
	/// </summary>
	public void SetAlpha(float min, float max)
	{
		bool 										update = false;
		if(_minAlpha	!= min)
		{
			_minAlpha								= min;
			update									= true;
		}
		if(_maxAlpha	!= max)
		{
			_maxAlpha								= max;
			update									= true;
		}
		if(_isEmpty || !update)
		{
			return;
		}
		Color[]                                     c = _meshFilter.mesh.colors;
		for (int j = 0; j < _barsCount; j++)
		{
			int                                     n = j * 4;
			if(j < _lastIndex)        
				c[n + 0].a = c[n + 1].a = c[n + 2].a = c[n + 3].a = _maxAlpha;
			else
				c[n + 0].a = c[n + 1].a = c[n + 2].a = c[n + 3].a = _minAlpha;
		}
		_meshFilter.mesh.colors						= c;	
	}
	/// <summary>
	/// Gives bar startBar and every later bar one RGB and reapplies the fill alpha; a startBar at
	/// or beyond barsCount changes nothing. A later Rebuild or gradient pass from SetColors
	/// replaces these colors.
	/// </summary>
	public void SetBarColor(Color color, int startBar)
	{
		if(_isEmpty)
		{
			return;
		}
		Color[]                                     c = _meshFilter.mesh.colors;
		for (int j = startBar; j < _barsCount; j++)
		{
			int                                     n = j * 4;
			c[n + 0].r = c[n + 1].r = c[n + 2].r = c[n + 3].r = color.r;
			c[n + 0].g = c[n + 1].g = c[n + 2].g = c[n + 3].g = color.g;
			c[n + 0].b = c[n + 1].b = c[n + 2].b = c[n + 3].b = color.b;
			c[n + 0].a = c[n + 1].a = c[n + 2].a = c[n + 3].a = j < _lastIndex ? _maxAlpha : _minAlpha;
		}
		_meshFilter.mesh.colors						= c;	
	}
	/// <summary>
	/// Clamps position to 0..1 and truncates it to a count of filled bars: 20 bars at 0.37 gives 7,
	/// so bars 0 to 6 get the high alpha. Only the bars between the old and new count are
	/// rewritten; going from 10 to 7 resets bars 7, 8 and 9 to the low alpha. An unchanged count
	/// returns without touching the mesh. Position 1 fills every bar.
	/// </summary>
	public void SetPosition(float position)
	{
		if(position > 1)
		{
			position								= 1;
		}
		if(position < 0)
		{
			position								= 0;
		}
		_lastPosition								= position;
		if(_isEmpty)
		{
			return;
		}
		int 										curBar = (int)(position * _barsCount);	
		int 										minBar = 0;	
		int 										maxBar = _barsCount;	
		if(curBar > _lastIndex)
		{
			minBar									= _lastIndex;
			maxBar									= curBar;
		}
		else if(curBar < _lastIndex)
		{
			minBar									= curBar;
			maxBar									= _lastIndex;
		}
		else
		{
			return;
		}
		Color[]                                     c = _meshFilter.mesh.colors;
		for (int j = minBar; j < maxBar; j++)
		{
			int                                     n = j * 4;
			if(j < curBar)        
				c[n + 0].a = c[n + 1].a = c[n + 2].a = c[n + 3].a = _maxAlpha;
			else
				c[n + 0].a = c[n + 1].a = c[n + 2].a = c[n + 3].a = _minAlpha;
		}
		_meshFilter.mesh.colors						= c;
		_lastIndex									= curBar;
	}
	/// <summary>
	/// Default look: alphas 0.2 and 1, and three pairs of gradient colors matched to three pairs of
	/// range bounds. Averaging is off, so each bar gets its own gradient color.
	/// </summary>
	public void SetDefaultColors()
	{
		SetAlpha(0.2f, 1);
		Color color 								= new Color32(255, 165, 0, 255);
		_barsColors									= new Color[] { Color.green, 
																	Color.yellow, 
																	Color.yellow, 
																	color, 
																	color, 
																	Color.red };
		_rangeColors								= new float[] { 0.0f,   0.6f,
																	0.6f,  0.85f,
																	0.85f,  1f };
		SetColors(_barsColors, _rangeColors, false);
	}
	/// <summary>
	/// Copies both arrays so later edits to the caller's arrays have no effect, then recolors;
	/// average decides whether update_colors computes per-bar colors.
	/// </summary>
	public void SetColors(Color[] colors, float[] ranges, bool average = true)
	{
		_averageColors								= average;
		_barsColors									= new Color[colors.Length];
		_rangeColors								= new float[ranges.Length];
		Array.Copy(colors, _barsColors, colors.Length);
		Array.Copy(ranges, _rangeColors, ranges.Length);
		update_colors();
	}

	public void Update()
	{
		update_mesh();
	}
	
	/// </summary>
	/// PRIVATE METHODS ////////////////////////////
	/// </summary>
	
	
	private void update_colors()
    {
        if(_barsColors == null || _rangeColors == null || _isEmpty)
        {
            return;
        }

		Color[]                                     c = _meshFilter.mesh.colors;
		if(!_averageColors)
		{
			float                               	step = 1.0f / (_barsCount - 1);
			for (int j = 0; j < _barsCount; j++)
			{
				float                              	n = step * j;
				Color								color = syvelinMathUtility.Gradient(_barsColors, _rangeColors, n);
				int                                 m = j * 4;
				c[m + 0].r = c[m + 1].r = c[m + 2].r = c[m + 3].r = color.r;
				c[m + 0].g = c[m + 1].g = c[m + 2].g = c[m + 3].g = color.g;
				c[m + 0].b = c[m + 1].b = c[m + 2].b = c[m + 3].b = color.b;
				c[m + 0].a = c[m + 1].a = c[m + 2].a = c[m + 3].a = j < _lastIndex ? _maxAlpha : _minAlpha;
			}
		}
		_meshFilter.mesh.colors 					= c;
	}
	/// <summary>
	/// Rewrites the vertex positions of the existing mesh, and the UVs in the square modes, without
	/// changing the vertex count. Layouts work in the scaled size s, with the top-left at the
	/// origin and y running down to -s.y. The loop walks the vertices four at a time, and n counts
	/// the bars.
	/// </summary>
	private void update_mesh()
	{
		if(_isEmpty)
		{
			_meshFilter.mesh.Clear();
			_meshFilter.mesh.RecalculateBounds();
			return;
		}
	

        Vector3										s = new Vector3(_size.x * _scale.x, _size.y * _scale.y, 1);
        Vector3[]                                   v = _meshFilter.mesh.vertices;
        Vector2[]                                   u = _meshFilter.mesh.uv;
        int                                         l = _meshFilter.mesh.vertexCount;
        int                                         n = 0;

		switch(_eMode)
		{
			case EBarGraphVisual.Square:
			{
				switch(_eOrientation)
				{
					case EBarGraphOrientation.Horizontal:
					{
						// The gap is s.x / (2N), and stretching the pitch by gap / N makes the
						// last bar end exactly at s.x, since N * space - gap = s.x. For s.x 10 and
						// 20 bars: gap 0.25, pitch 0.5125, width 0.2625, and bar 19 spans 9.7375
						// to 10. Vertices 0 and 1 are the top corners, 2 and 3 the bottom ones,
						// and UV y runs from 0 to -1.
						float curSpace              = s.x / (_barsCount * 2);
						float space                 = s.x / _barsCount + curSpace / _barsCount;
						float stepSize              = space - curSpace;
						for (int i = 0; i < l; i += 4)
						{
							float                   cur = space * n;
							u[i + 0]				= new Vector2(cur / s.x, 0);
							u[i + 2]				= new Vector2(u[i + 0].x, -1);
							v[i + 0]				= new Vector3(cur, 0);
							v[i + 2]				= new Vector3(cur, -s.y);

							cur                     += stepSize;
							u[i + 1]				= new Vector2(cur / s.x, 0);
							u[i + 3]				= new Vector2(u[i + 1].x, -1);
							v[i + 1]				= new Vector3(cur, 0);
							v[i + 3]				= new Vector3(cur, -s.y);

							n++;
						}
					}
					break;

					case EBarGraphOrientation.Vertical:
					{
						// With the gap forced to zero, bars stack from -s.y up to 0 with no space
						// between them, each s.y / N tall and s.x wide. For s.y 4 and 20 bars, bar
						// 0 spans -4 to -3.8. UV y is the vertex y over s.y.
						float curSpace              = s.y / (_barsCount * 2);
						curSpace					= 0;
						float space                 = s.y / _barsCount + curSpace / _barsCount;
						float stepSize              = space - curSpace;
						for (int i = 0; i < l; i += 4)
						{
							float                   cur = -s.y -space * -n;
							u[i + 0]				= new Vector2(0, cur / s.y);
							u[i + 2]				= new Vector2(1, u[i + 0].y);
							v[i + 0]				= new Vector3(0, cur);
							v[i + 2]				= new Vector3(s.x, cur);

							cur                     += stepSize;
							u[i + 1]				= new Vector2(0, cur / s.y);
							u[i + 3]				= new Vector2(1, u[i + 1].y);
							v[i + 1]				= new Vector3(0, cur);
							v[i + 3]				= new Vector3(s.x, cur);

							n++;
						}
					}
					break;
				}
			}
			break;

			case EBarGraphVisual.SquareIncrease:
			{
				// Same spacing scheme with a smaller gap, s.x / (4N). Each top sits at -s.y + s.y
				// * (i + 3) / l, with l the vertex count, while bottoms stay at -s.y. For s.y 4
				// and 20 bars (80 vertices), bar 0's top is at -3.85 and bar 19's at -0.05.
				float curSpace              = s.x / (_barsCount * 4);
                float space                 = s.x / _barsCount + curSpace / _barsCount;
				float stepSize              = space - curSpace;
				float stepSizeY				= s.y / -l;
				float curY					= 0;
                for (int i = 0; i < l; i += 4)
                {
					float                   cur = space * n;
					curY					= -s.y -stepSizeY * (i + 3);
					u[i + 0]				= new Vector2(cur / s.x, curY / s.y);
					u[i + 2]				= new Vector2(u[i + 0].x, -1);
					v[i + 0]				= new Vector3(cur, curY);
					v[i + 2]				= new Vector3(cur, -s.y);

                    cur                    += stepSize;
					u[i + 1]				= new Vector2(cur / s.x, u[i + 0].y);
					u[i + 3]				= new Vector2(u[i + 1].x, -1);
					v[i + 1]				= new Vector3(cur, curY);
					v[i + 3]				= new Vector3(cur, -s.y);

                    n++;
                }
			}
			break;

			case EBarGraphVisual.SquareDecrease:
			{
				// Regular gap s.x / (2N), but the top falls with the index, top = -s.y * i / l.
				// Bar 0 is full height, and with s.y 4 and 20 bars, bar 19's top is at -3.8.
				float curSpace              = s.x / (_barsCount * 2);
                float space                 = s.x / _barsCount + curSpace / _barsCount;
				float stepSize              = space - curSpace;
				float stepSizeY				= s.y / -l;
				float curY					= 0;
                for (int i = 0; i < l; i += 4)
                {
					float                   cur = space * n;
					curY					= stepSizeY * i;
					u[i + 0]				= new Vector2(cur / s.x, curY / s.y);
					u[i + 2]				= new Vector2(u[i + 0].x, -1);
					v[i + 0]				= new Vector3(cur, curY);
					v[i + 2]				= new Vector3(cur, -s.y);

                    cur                    += stepSize;
					u[i + 1]				= new Vector2(cur / s.x, u[i + 0].y);
					u[i + 3]				= new Vector2(u[i + 1].x, -1);
					v[i + 1]				= new Vector3(cur, curY);
					v[i + 3]				= new Vector3(cur, -s.y);

                    n++;
                }
			}
			break;

			case EBarGraphVisual.Circle:
			{
				// Halving s turns the box into ellipse radii; it is doubled back after the loop so
				// the centering step sees the full scaled size. With barCircleSize 0.3 the ring
				// spans 70% to 100% of the radius. UVs are left as they are in this mode.
				s										*= 0.5f;
				float			curScaleI	= 1f - _barCircleSize;
				float			curScaleO	= 1f - _barCircleSpace;
                float curSpace              = s.x / (_barsCount * 2);
                float space                 = s.x / _barsCount + curSpace / _barsCount - 0.5f - curSpace;
				// The bars share 1.5 pi (270 degrees); with 20 bars each slot is 13.5 degrees.
				float curStep				= (Mathf.PI * 2f - Mathf.PI * 0.5f) / _barsCount;
				// Each bar covers curScaleO of its slot: with barCircleSpace 0.2 that is 10.8 of
				// 13.5 degrees.
				space						= curStep * curScaleO;
				// The arc starts pi/4 past pi, plus half of each slot's unused part, so every bar
				// sits centered in its slot.
				float border				= Mathf.PI * 0.25f + (curStep - curStep * curScaleO) * 0.5f;
				Vector2 c1					= Vector2.zero;
                for (int i = 0; i < l; i += 4)
                {
					// With x = sin and y = cos, angle pi points down. The bars therefore run from
					// lower left over the top to lower right and leave a 90-degree opening at the
					// bottom. Vertices 0 and 1 lie on the outer edge, 2 and 3 on the inner edge.
					float cur				= n * curStep + Mathf.PI + border;
					c1.x					= Mathf.Sin(cur);
					c1.y					= Mathf.Cos(cur);
					v[i + 0]				= c1;
					v[i + 2]				= c1 * curScaleI;

					c1.x					= Mathf.Sin(cur + space);
					c1.y					= Mathf.Cos(cur + space);
					v[i + 1]				= c1;
					v[i + 3]				= c1 * curScaleI;

					// Scaling by the radii makes an ellipse when width and height differ. The
					// shift by (s.x, -s.y) puts its center in the middle of the box.
					v[i + 0].x				*= s.x;
					v[i + 0].y				*= s.y;
					v[i + 1].x				*= s.x;
					v[i + 1].y				*= s.y;
					v[i + 2].x				*= s.x;
					v[i + 2].y				*= s.y;
					v[i + 3].x				*= s.x;
					v[i + 3].y				*= s.y;

					v[i + 0].x				+= s.x;
					v[i + 0].y				-= s.y;
					v[i + 1].x				+= s.x;
					v[i + 1].y				-= s.y;
					v[i + 2].x				+= s.x;
					v[i + 2].y				-= s.y;
					v[i + 3].x				+= s.x;
					v[i + 3].y				-= s.y;
                    n++;
                }
				s										*= 2f;
			}
			break;
		}
		
		// Keeps a scaled layout centered on the unscaled box: size 10 by 4 at scale 0.5 gives s 5
		// by 2, so every vertex moves 2.5 right and 1 down.
		if(_scale != Vector3.one)
		{
			float dx								= 0;
			float dy								= 0;
			if(s.x != _size.x)
			{
				dx									= (_size.x - s.x) * 0.5f;
			}		
			if(s.y != _size.y)
			{
				dy									= (_size.y - s.y) * -0.5f;
			}		
			for (int i = 0; i < v.Length; i++)
			{
				v[i].x								+= dx;
				v[i].y								+= dy;
			}
		}
        _meshFilter.mesh.vertices					= v;
		_meshFilter.mesh.uv							= u;
		_meshFilter.mesh.RecalculateBounds();
	}

}
