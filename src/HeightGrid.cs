/*
 * Draws a grid mesh that follows the terrain for aiming and putting, with optional particles that
 * flow downhill across it. SetupGridForAiming or SetupGridForPutting places, scales and orients
 * the grid and passes subdivision counts and a reference height to the material. It then snaps
 * every mesh vertex to the ground by raycasting down onto the ground layer. While
 * updateVertexHeights and updateReferenceHeight are set, Update repeats those raycasts each frame.
 * When showParticles is set, Update builds downhill ParticleLines on first use and moves one
 * particle along each. The grid starts disabled and hidden until a caller enables it.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeightGrid : MonoBehaviour 
{
	private Mesh mesh;
	/// <summary>
	/// Cached local-space vertex array; only y is rewritten, so x and z keep the mesh's original
	/// layout.
	/// </summary>
	private Vector3[] vertices;
	private Transform mTransform;
	
	/// <summary>
	/// Pivot created on demand when rotateWithPlayer is set, so turning it swings the grid around
	/// the ball.
	/// </summary>
	private Transform tempHeightGridParentT;
	
	private Material material;
	
	public int horizontalVertexCount;
	public int verticalVertexCount;
	
	public int horizontalSquareCount;
	/// <summary>
	/// Row count along the ball-to-hole axis, set only by SetupGridForPutting; aiming setup leaves
	/// it unchanged.
	/// </summary>
	private int verticalSquareCount;
	public float squareSize;
	
	public ParticleSystem gridParticleSystem;
	/// <summary>
	/// particles[i] travels along particleLines[i]; GenerateParticles rebuilds both together so
	/// their indices stay aligned.
	/// </summary>
	private ParticleSystem.Particle[] particles;
	private List<ParticleLine> particleLines;
	
	public bool updateVertexHeights;
	public bool rotateWithPlayer = false;
	
	public bool showParticles = false;
	public bool updateReferenceHeight = false;
	public float particleVelocity;
	private Transform heightReferenceTransform;
    /// <summary>
    /// True only between SetupGridForPutting and the next aiming setup, enable or disable; while
    /// true, SetPosition is ignored.
    /// </summary>
    public bool bIsPutting = false;

    // --------------------------------------------------------------------------------

	private void Awake()
	{
		// Reading MeshFilter.mesh gives this object its own mesh instance, and MarkDynamic marks
		// its vertices as frequently changed.
		mesh = GetComponent<MeshFilter>().mesh;
		mesh.MarkDynamic();
		
		vertices = mesh.vertices;
		mTransform = transform;
		// Renderer.material is a per-object instance, so the shader floats set later affect only
		// this grid.
		material = renderer.material;
		// Starts disabled, and the direct OnDisable call also hides the renderer and deactivates
		// the particle object.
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
			// Keeps the pivot facing the current player's direction, which swings a putting grid
			// around the ball.
			tempHeightGridParentT.forward = Singleton<GameManager>.Instance.CurrentPlayerCharacter.goPlayer.transform.forward;
		}
		
		if(updateVertexHeights)
        {
			UpdateVertexHeights();
		}
		
		if(updateReferenceHeight && heightReferenceTransform != null)
        {
			// Samples the ground 100 units above the reference transform; a missed ray leaves hit
			// at its default, so the reference height becomes zero.
			Ray ray = new Ray(heightReferenceTransform.position + Vector3.up * 100,Vector3.down);
			RaycastHit hit;
			Physics.Raycast(ray,out hit,float.MaxValue,1 << Layers.groundLayer);
			material.SetFloat("_ReferenceHeight",hit.point.y);
		}
		
		// The particle object is toggled every frame to match showParticles, and particles are
		// only built on the first frame they are shown.
		gridParticleSystem.gameObject.SetActive(showParticles);
		if(showParticles)
        {
			if(particles == null)
            {
				GenerateParticles();
			}
            else
            {
				for (int i = 0; i < particles.Length; i++)
                {
					ParticleSystem.Particle particle = particles[i];
					// Lifetime is reset each frame so particles never expire and the array stays
					// aligned with particleLines.
					particle.lifetime = float.MaxValue;
					particle.position += particles[i].velocity * Time.deltaTime;
					
					// Progress is the straight distance from the line start divided by the line
					// length. Past 1 the particle wraps to the start plus the overshoot: for
					// length 2 and distance 2.5, progress is 1.25 and the particle lands 0.5 along
					// the line.
					float lineProgress = Vector3.Distance(particle.position,particleLines[i].firstVertexPosition) / particleLines[i].DistanceBetweenVertices;
					if(lineProgress > 1)
                    {
						particle.position = particleLines[i].firstVertexPosition + (lineProgress - 1) * particleLines[i].DistanceBetweenVertices * particleLines[i].DirectionToSecondVertex;
					}
					

					particles[i] = particle;
				}
				gridParticleSystem.SetParticles(particles,particles.Length);
			}
		}
	}
	
    // --------------------------------------------------------------------------------

	public void UpdateVertexHeights()
    {
		// The origin is replaced for each vertex; only the downward direction is fixed here.
		Ray ray = new Ray(Vector3.zero,Vector3.down);
		
		RaycastHit hit;
		for (int i = 0; i < vertices.Length; i++)
        {
			Vector3 vertex = vertices[i];
			// Each vertex is lifted 1000 units above its world position and dropped onto the
			// ground layer. The hit's world y is written as the local y, which matches the ground
			// while the grid sits at y 0 with y scale 1. A miss leaves the vertex at height zero.
			ray.origin = mTransform.TransformPoint(vertex) + Vector3.up * 1000;
			Physics.Raycast(ray,out hit,float.MaxValue,1 << Layers.groundLayer);
			vertex.y = hit.point.y;
			
			vertices[i] = vertex;
		}
		// mesh.vertices hands out a copy, so only this assignment pushes the new heights to the
		// mesh.
		mesh.vertices = vertices;
	}

    // --------------------------------------------------------------------------------

    public void SetupGridForPutting(Vector3 golfBallPosition, Vector3 holePosition, Transform heightReferenceTransform) {
		bIsPutting = true;
		updateVertexHeights = true;
		updateReferenceHeight = true;
		this.heightReferenceTransform = heightReferenceTransform;
		// Detaching first means the scale, rotation and position set below are world values.
		if(mTransform.parent != null)
        {
			mTransform.parent = null;
		}
		
		Vector3 directionToHole = holePosition - golfBallPosition;
		directionToHole.y = 0;
		directionToHole.Normalize();
		// The grid starts half a square behind the ball at hole height, and the row count is
		// rounded up to reach the hole. With squareSize 1 and the hole 4.2 ahead, the start is 0.5
		// behind, the distance is 4.7, giving 5 rows and a length of 5.
		Vector3 gridStart = golfBallPosition - directionToHole * squareSize * 0.5f;
		gridStart.y = holePosition.y;
		float distanceToHole = Vector3.Distance(gridStart,holePosition);
		verticalSquareCount = Mathf.CeilToInt(distanceToHole / squareSize);
		float gridLength = verticalSquareCount * squareSize;
		// Scale and rotation are reset before renderer.bounds is read, so the divisors are the
		// unscaled mesh size. x then spans horizontalSquareCount squares and z spans gridLength.
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.identity;
		Vector3 gridScale = new Vector3(squareSize * horizontalSquareCount / renderer.bounds.size.x,1,gridLength / renderer.bounds.size.z);
		transform.localScale = gridScale;
		Vector3 gridForward = holePosition - golfBallPosition;
		gridForward.y = 0;
		gridForward.Normalize();
		transform.forward = gridForward;
		// The centre is half the grid length past the start, with y forced to 0; in the example
		// the grid covers 0.5 behind the ball to 4.5 ahead.
		Vector3 gridCentre = gridStart + gridForward * gridLength * 0.5f;
		gridCentre.y = 0;
		transform.position = gridCentre;
		if(rotateWithPlayer)
        {
			if(tempHeightGridParentT == null)
            {
				GameObject tempHeightGridParent = new GameObject("TempHeightGridParent");
				tempHeightGridParentT = tempHeightGridParent.transform;
			}
			
			// The pivot sits at the ball with the grid parented to it, so Update can turn the
			// whole grid about the ball.
			tempHeightGridParentT.position = golfBallPosition;
			tempHeightGridParentT.forward = mTransform.forward;
			mTransform.parent = tempHeightGridParentT;
		}
		
		// The subdivision counts given to the material are the square counts computed above.
		material.SetFloat("_SubdivisionX",horizontalSquareCount);
		material.SetFloat("_SubdivisionY",verticalSquareCount);
		Ray ray = new Ray(heightReferenceTransform.position + Vector3.up * 100,Vector3.down);
		RaycastHit hit;
		Physics.Raycast(ray,out hit,float.MaxValue,1 << Layers.groundLayer);
		material.SetFloat("_ReferenceHeight",hit.point.y);
		// Heights are snapped now, and particles are rebuilt for the new layout if shown, rather
		// than waiting for the next Update.
		UpdateVertexHeights();
		if(showParticles)
        {
			GenerateParticles();
		}
	}

    // --------------------------------------------------------------------------------

    public void SetPosition(Vector3 v3Position)
    {
        // Ignored while putting, so aim updates cannot move the grid off its ball-to-hole layout.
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
		
		// y is zeroed and the grid is detached, so this local position is a world position at
		// height zero; the fixed 3x1x3 scale with equal subdivisions gives a square grid.
		position.y = 0;
		transform.localPosition = position;
		transform.localScale = new Vector3(3, 1, 3);
		transform.localRotation = Quaternion.identity;
		transform.forward = forward;
		
		material.SetFloat("_SubdivisionX",horizontalSquareCount);
		material.SetFloat("_SubdivisionY",horizontalSquareCount);
		UpdateVertexHeights();
	}
	
    // --------------------------------------------------------------------------------

    private void GenerateParticles()
    {
		// The corner is the centre minus half the rows along forward and half the columns along
		// right, using the current square counts and squareSize.
		Vector3 gridCorner = mTransform.position - mTransform.forward * verticalSquareCount * squareSize * 0.5f - mTransform.right * horizontalSquareCount * squareSize * 0.5f;
		
		// groundPoints is indexed [column j, row i], and each entry is the ground hit under that
		// grid corner.
		Vector3[,] groundPoints = new Vector3[horizontalSquareCount + 1,verticalSquareCount + 1];
		for (int i = 0; i < verticalSquareCount + 1; i++)
        {
			for (int j = 0; j < horizontalSquareCount + 1; j++)
            {
				Vector3 gridPoint = gridCorner + i * squareSize * mTransform.forward + j * squareSize * mTransform.right;
				Ray ray = new Ray(gridPoint + Vector3.up * 1000,Vector3.down);
				RaycastHit hit;
				Physics.Raycast(ray,out hit,float.MaxValue,1 << Layers.groundLayer);
				groundPoints[j,i] = hit.point;
			}
		}
		// Each point gets a line to each of its up to four neighbours that is strictly lower.
		// Particles therefore only flow downhill, and no line has zero length.
		particleLines = new List<ParticleLine>();
		for (int i = 0; i < verticalSquareCount + 1; i++)
        {
			for (int j = 0; j < horizontalSquareCount + 1; j++)
            {
				Vector3 groundPoint = groundPoints[j,i];
				if(j > 0 && groundPoints[j - 1,i].y < groundPoint.y)
                {
					particleLines.Add(new ParticleLine(groundPoint,groundPoints[j - 1,i]));
				}
				if(i > 0 && groundPoints[j,i - 1].y < groundPoint.y)
                {
					particleLines.Add(new ParticleLine(groundPoint,groundPoints[j,i - 1]));
				}
				if(j < horizontalSquareCount && groundPoints[j + 1,i].y < groundPoint.y)
                {
					particleLines.Add(new ParticleLine(groundPoint,groundPoints[j + 1,i]));
				}
				if(i < verticalSquareCount && groundPoints[j,i + 1].y < groundPoint.y)
                {
					particleLines.Add(new ParticleLine(groundPoint,groundPoints[j,i + 1]));
				}
			}
		}
		particles = new ParticleSystem.Particle[particleLines.Count];
		for (int i = 0; i < particles.Length; i++)
        {
			ParticleSystem.Particle particle = new ParticleSystem.Particle();
			particle.lifetime = float.MaxValue;
			particle.position = particleLines[i].firstVertexPosition;
			// Speed scales with the height drop: a drop of 0.2 with particleVelocity 5 moves 1
			// unit per second along the line.
			particle.velocity = (particleLines[i].firstVertexPosition.y - particleLines[i].secondVertexPosition.y) * particleLines[i].DirectionToSecondVertex * particleVelocity;
			particle.size = 0.1f;
			particle.color = Color.white;
			particles[i] = particle;
		}
	}

    // --------------------------------------------------------------------------------

    public class ParticleLine
    {
		/// <summary>
		/// A directed segment from a higher ground point to a lower neighbour; its length and
		/// direction are recomputed on every access.
		/// </summary>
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
