/*
 * Builds a border mesh on a GameObject supplied to Init. Init only adds and configures the
 * MeshFilter and MeshRenderer. Each Update, or a change of isEmpty, asks the mesh factory for a
 * border at the scaled size with the current thickness, inner choice, corner and fade settings,
 * then recenters it for the scale. The size, scale, corner, thickness and fade setters only store
 * values, so they show after the next Update. Init must come before the material and mesh
 * accessors; Term releases the mesh and material.
 */
using System;
using UnityEngine;


public class syvelinGui3dMeshBorder : syvelinIGui3dMeshBorder
{
    /// <summary>
    /// Returns the object passed to Init, reached through the filter.
    /// </summary>
    public GameObject				gameObject					{ get { return _meshFilter.gameObject; } }
    public Vector3					size					    { get { return _size; }		    set { _size = value; } }
    public Vector3					scale						{ get { return _scale; }		set { _scale = value; } }
	public bool 					isTrasparent 				{ get { return !_meshRender.enabled; } set { _meshRender.enabled = !value; } }
	public bool 					isEmpty 
    { 
        get { return _isEmpty; }		
        set 
        { 
            // A real change rebuilds or clears the mesh at once; setting the same value does
            // nothing.
            if(_isEmpty != value)
            { 
                _isEmpty = value; 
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

	public Mesh						mesh						{ get { return _meshFilter.mesh; } }

	public int						cornerMask					{ get { return _cornersMask; }		set { _cornersMask = value; } }
	public int						cornerResolution			{ get { return _cornerResolution; }	set { _cornerResolution = value; } }
	public float					cornerRadius				{ get { return _cornerRadius; }		set { _cornerRadius = value; } }

	public bool						isInner						{ get { return _isInner; }			set { _isInner = value; } }
	public float					thickness					{ get { return _thickness; }		set { _thickness = value; } }

	public int						fade						{ get { return _fade; } set { _fade = value; } }






    private			MeshFilter					_meshFilter;
    private			MeshRenderer				_meshRender;
    private			int							_stencil;

    private			bool 						_isEmpty;
    private			Vector3						_size						= Vector3.zero;
    private			Vector3						_scale      				= Vector3.one;

	/// <summary>
	/// These start at mask 15, inner true and thickness 0.05, with resolution, radius and fade at
	/// 0. update_mesh alone reads them.
	/// </summary>
	private			int							_cornersMask				= 15;
	private			int							_cornerResolution;
	private			float						_cornerRadius;
	private			bool						_isInner					= true;
	private			float						_thickness					= 0.05f;
	private			int							_fade;

    public syvelinGui3dMeshBorder(int stencil = 0)
	{
		_stencil = stencil;
	}
    /// <summary>
    /// Attaches the components to the given object instead of creating one. Stencil value 1 picks
    /// the stencil material and any other the default one. No border geometry is built until the
    /// first Update.
    /// </summary>
    public void Init(GameObject oObj)
    {
	    _meshFilter									= oObj.AddComponent<MeshFilter>();
        _meshRender								    = oObj.AddComponent<MeshRenderer>();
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
    }
    /// <summary>
    /// Destroys the mesh and material but leaves the GameObject and its components in place.
    /// </summary>
    public void Term()
    {
		_meshFilter.mesh.Clear();
		_meshFilter.mesh.RecalculateBounds();
		UnityEngine.Object.Destroy(_meshFilter.mesh);
		UnityEngine.Object.Destroy(_meshRender.material);
		_meshRender.material						= null;
    }
	public void Update()
	{
		update_mesh();
	}
	
	/// </summary>
	/// PRIVATE METHODS ////////////////////////////
	/// </summary>

	private void update_mesh()
	{
		if(_isEmpty)
		{
			_meshFilter.mesh.Clear();
			_meshFilter.mesh.RecalculateBounds();
			return;
		}
	

        float x										= _size.x * _scale.x;
        float y										= _size.y * _scale.y;
        _meshFilter.mesh							= syvelin.Unity.MeshFactory.CreateBorder(x, y,
																						_thickness, _isInner, 
																						_cornerRadius, _cornerResolution, _cornersMask, _fade, _meshFilter.mesh);
		// Shifts by half the size difference so the border stays centered on the unscaled box:
		// size 2 by 1 at scale 0.8 gives 1.6 by 0.8, so vertices move 0.2 in x and -0.1 in y.
		if(_scale != Vector3.one)
		{
			float dx								= 0;
			float dy								= 0;
			if(x != _size.x)
			{
				dx									= (_size.x - x) * 0.5f;
			}		
			if(y != _size.y)
			{
				dy									= (_size.y - y) * -0.5f;
			}		
			Vector3[]                           v	= _meshFilter.mesh.vertices;
			for (int i = 0; i < v.Length; i++)
			{
				v[i].x								+= dx;
				v[i].y								+= dy;
			}
			_meshFilter.mesh.vertices				= v;
		}
	}
}
