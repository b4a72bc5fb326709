using UnityEngine;
using System.Collections.Generic;

public class HeightGrid : MonoBehaviour 
{
	private Mesh mesh;
	private Vector3[] vertices;
	private Transform mTransform;
	
	private Transform tempHeightGridParentT;
	
	private Material material;
	
	public int horizontalVertexCount;
	public int verticalVertexCount;
	
	public int horizontalSquareCount;
	private int verticalSquareCount;
	public float squareSize;
	
	public ParticleSystem gridParticleSystem;
	private ParticleSystem.Particle[] particles;
	private List<ParticleLine> particleLines;
	
	public bool updateVertexHeights;
	public bool rotateWithPlayer = false;
	
	public bool showParticles = false;
	public bool updateReferenceHeight = false;
	public float particleVelocity;
	private Transform heightReferenceTransform;
    public bool bIsPutting = false;

    // --------------------------------------------------------------------------------

	private void Awake()
	{
		mesh = GetComponent<MeshFilter>().mesh;
		mesh.MarkDynamic();
		
		vertices = mesh.vertices;
		mTransform = transform;
		material = renderer.material;
		enabled = false;
		OnDisable();
	}
	
    // --------------------------------------------------------------------------------

	private void OnEnable()
    {
		bIsPutting = false;
		renderer.enabled = true;
	}


    // --------------------------------------------------------------------------------
	private void OnDisable()
    {
        bIsPutting = false;
		renderer.enabled = false;
		gridParticleSystem.gameObject.SetActive(false);
	}
	
    // --------------------------------------------------------------------------------
	private void Update()
    {
		if(tempHeightGridParentT != null && rotateWithPlayer)
        {
			tempHeightGridParentT.forward = Singleton<GameManager>.Instance.CurrentPlayerCharacter.goPlayer.transform.forward;
		}
		
		if(updateVertexHeights)
        {
			UpdateVertexHeights();
		}
		
		if(updateReferenceHeight && heightReferenceTransform != null)
        {
			Ray ray = new Ray(heightReferenceTransform.position + Vector3.up * 100,Vector3.down);
			RaycastHit hit;
			Physics.Raycast(ray,out hit,float.MaxValue,1 << Layers.groundLayer);
			material.SetFloat("_ReferenceHeight",hit.point.y);
		}
		
		gridParticleSystem.gameObject.SetActive(showParticles);
		if(showParticles)
        {
			if(particles == null)
            {
				GenerateParticles();
			}
            else
            {
				for (int c = 0; c < particles.Length; c++)
                {
					ParticleSystem.Particle d = particles[c];
					d.lifetime = float.MaxValue;
					d.position += particles[c].velocity * Time.deltaTime;
					
					float g = Vector3.Distance(d.position,particleLines[c].firstVertexPosition) / particleLines[c].DistanceBetweenVertices;
					if(g > 1)
                    {
						d.position = particleLines[c].firstVertexPosition + (g - 1) * particleLines[c].DistanceBetweenVertices * particleLines[c].DirectionToSecondVertex;
					}
					

					particles[c] = d;
				}
				gridParticleSystem.SetParticles(particles,particles.Length);
			}
		}
	}
	
    // --------------------------------------------------------------------------------

	public void UpdateVertexHeights()
    {
		Ray ray = new Ray(Vector3.zero,Vector3.down);
		
		RaycastHit hit;
		for (int c = 0; c < vertices.Length; c++)
        {
			Vector3 d = vertices[c];
			ray.origin = mTransform.TransformPoint(d) + Vector3.up * 1000;
			Physics.Raycast(ray,out hit,float.MaxValue,1 << Layers.groundLayer);
			d.y = hit.point.y;
			
			vertices[c] = d;
		}
		mesh.vertices = vertices;
	}

    // --------------------------------------------------------------------------------

    public void SetupGridForPutting(Vector3 golfBallPosition, Vector3 holePosition, Transform heightReferenceTransform) {
		bIsPutting = true;
		updateVertexHeights = true;
		updateReferenceHeight = true;
		this.heightReferenceTransform = heightReferenceTransform;
		if(mTransform.parent != null)
        {
			mTransform.parent = null;
		}
		
		Vector3 d = holePosition - golfBallPosition;
		d.y = 0;
		d.Normalize();
		Vector3 e = golfBallPosition - d * squareSize * 0.5f;
		e.y = holePosition.y;
		float f = Vector3.Distance(e,holePosition);
		verticalSquareCount = Mathf.CeilToInt(f / squareSize);
		float g = verticalSquareCount * squareSize;
		base.transform.localScale = Vector3.one;
		base.transform.localRotation = Quaternion.identity;
		Vector3 h = new Vector3(squareSize * horizontalSquareCount / renderer.bounds.size.x,1,g / renderer.bounds.size.z);
		base.transform.localScale = h;
		Vector3 i = holePosition - golfBallPosition;
		i.y = 0;
		i.Normalize();
		base.transform.forward = i;
		Vector3 j = e + i * g * 0.5f;
		j.y = 0;
		base.transform.position = j;
		if(rotateWithPlayer)
        {
			if(tempHeightGridParentT == null)
            {
				GameObject k = new GameObject("TempHeightGridParent");
				tempHeightGridParentT = k.transform;
			}
			
			tempHeightGridParentT.position = golfBallPosition;
			tempHeightGridParentT.forward = mTransform.forward;
			mTransform.parent = tempHeightGridParentT;
		}
		
		material.SetFloat("_SubdivisionX",horizontalSquareCount);
		material.SetFloat("_SubdivisionY",verticalSquareCount);
		Ray l = new Ray(heightReferenceTransform.position + Vector3.up * 100,Vector3.down);
		RaycastHit m;
		Physics.Raycast(l,out m,float.MaxValue,1 << Layers.groundLayer);
		material.SetFloat("_ReferenceHeight",m.point.y);
		UpdateVertexHeights();
		if(showParticles)
        {
			GenerateParticles();
		}
	}

    // --------------------------------------------------------------------------------

    public void SetPosition(Vector3 v3Position)
    {
        if(bIsPutting)
        {
				return;
		}
		gameObject.transform.position = v3Position;
        // Adjust grid rotation to player
        gameObject.transform.forward = Singleton<GameManager>.Instance.CurrentPlayerCharacter.goPlayer.transform.forward;
	}
	
    // --------------------------------------------------------------------------------

	public void SetupGridForAiming(Vector3 position, Vector3 forward, Transform heightReferenceTransform)
    {
		bIsPutting = false;
		showParticles = false;
		
		updateVertexHeights = true;
		updateReferenceHeight = true;
		this.heightReferenceTransform = heightReferenceTransform;
		if(mTransform.parent != null)
        {
			mTransform.parent = null;
		}
		
		position.y = 0;
		base.transform.localPosition = position;
		base.transform.localScale = new Vector3(3, 1, 3);
		base.transform.localRotation = Quaternion.identity;
		base.transform.forward = forward;
		
		material.SetFloat("_SubdivisionX",horizontalSquareCount);
		material.SetFloat("_SubdivisionY",horizontalSquareCount);
		UpdateVertexHeights();
	}
	
    // --------------------------------------------------------------------------------

    private void GenerateParticles()
    {
		Vector3 b = mTransform.position - mTransform.forward * verticalSquareCount * squareSize * 0.5f - mTransform.right * horizontalSquareCount * squareSize * 0.5f;
		
		Vector3[,] c = new Vector3[horizontalSquareCount + 1,verticalSquareCount + 1];
		for (int d = 0; d < verticalSquareCount + 1; d++)
        {
			for (int e = 0; e < horizontalSquareCount + 1; e++)
            {
				Vector3 f = b + d * squareSize * mTransform.forward + e * squareSize * mTransform.right;
				Ray g = new Ray(f + Vector3.up * 1000,Vector3.down);
				RaycastHit h;
				Physics.Raycast(g,out h,float.MaxValue,1 << Layers.groundLayer);
				c[e,d] = h.point;
			}
		}
		particleLines = new List<ParticleLine>();
		for (int i = 0; i < verticalSquareCount + 1; i++)
        {
			for (int j = 0; j < horizontalSquareCount + 1; j++)
            {
				Vector3 k = c[j,i];
				if(j > 0 && c[j - 1,i].y < k.y)
                {
					particleLines.Add(new ParticleLine(k,c[j - 1,i]));
				}
				if(i > 0 && c[j,i - 1].y < k.y)
                {
					particleLines.Add(new ParticleLine(k,c[j,i - 1]));
				}
				if(j < horizontalSquareCount && c[j + 1,i].y < k.y)
                {
					particleLines.Add(new ParticleLine(k,c[j + 1,i]));
				}
				if(i < verticalSquareCount && c[j,i + 1].y < k.y)
                {
					particleLines.Add(new ParticleLine(k,c[j,i + 1]));
				}
			}
		}
		particles = new ParticleSystem.Particle[particleLines.Count];
		for (int l = 0; l < particles.Length; l++)
        {
			ParticleSystem.Particle n;
			n = new ParticleSystem.Particle();
			n.lifetime = float.MaxValue;
			n.position = particleLines[l].firstVertexPosition;
			n.velocity = (particleLines[l].firstVertexPosition.y - particleLines[l].secondVertexPosition.y) * particleLines[l].DirectionToSecondVertex * particleVelocity;
			n.size = 0.1f;
			n.color = Color.white;
			particles[l] = n;
		}
	}

    // --------------------------------------------------------------------------------

    public class ParticleLine
    {
		public Vector3 firstVertexPosition;
		
		public Vector3 secondVertexPosition;
		
        // --------------------------------------------------------------------------------

        public ParticleLine(Vector3 firstVertexPosition, Vector3 secondVertexPosition)
        {
			this.firstVertexPosition = firstVertexPosition;
			this.secondVertexPosition = secondVertexPosition;
		}
		
        // --------------------------------------------------------------------------------

        public float DistanceBetweenVertices
        {
			get
            {
				return Vector3.Distance(firstVertexPosition,secondVertexPosition);
			}
		}
		
        // --------------------------------------------------------------------------------

        public Vector3 DirectionToSecondVertex
        {
			get
            {
				return (secondVertexPosition - firstVertexPosition).normalized;
			}
		}
	}
}
