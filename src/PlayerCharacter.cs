/*
 * Drives a golfer model. It applies a skin's materials to six body-part renderers and plays idle,
 * swing and winner clips with the matching club shown. It raises HitGolfBallEvent once per swing,
 * when the clip passes the club's hit time. Each frame it also casts a ray down from
 * tHeightChecker and swaps all six parts between a visible and a transparent shader, depending on
 * whether the ground distance lies between fMinHeight and fMaxHeight. The hit check relies on
 * PlaySwingAnimationWithPower having set fCurrentHitTime.
 */
using UnityEngine;

public class PlayerCharacter : MonoBehaviour 
{
	public GameObject goPlayerArm;
	public GameObject goPlayerBottom;
	public GameObject goPlayerFoot;
	public GameObject goPlayerHat;
	public GameObject goPlayerHead;
	public GameObject goPlayerTop;
	public Transform tHeightChecker;
	public float fMaxHeight;
	public float fMinHeight;
	public float fHitTimeDriver;
	public float fHitTimePutter;
	public float fHitTimeIronHard;
	public float fHitTimeIronSoft;
	/// <summary>
	/// Normalized clip time at which the current swing strikes the ball; copied from one of the
	/// four hit-time fields when a swing starts.
	/// </summary>
	public float fCurrentHitTime;
	
	public Animation anim;
	public GameObject goPutter;
	public GameObject goDriver;
	public GameObject goIron;
	
	/// <summary>
	/// Latch so the hit event fires once per pass; it is cleared on any frame where the clip is at
	/// or before the hit time.
	/// </summary>
	bool eventTriggered = false;
	
	/// <summary>
	/// Set true when the transparent shader is applied and false for the visible one, so Update
	/// does not reapply the same shader every frame.
	/// </summary>
	public bool bIsOpaque;
	
	string sVisibleShader = "Mobile/Bumped Diffuse";
	string sInvisibleShader = "Transparent/Diffuse";

	public event System.Action HitGolfBallEvent;
	
	void Awake()
	{
		NGUITools.SetActive(goPutter,false);
		NGUITools.SetActive(goDriver,false);
		NGUITools.SetActive(goIron,false);
		
		SetMaterialsOpacity(true);
	}
	
	/// <summary>
	/// AI opponents take their skin from the ai list and local players from players, both by index;
	/// any other type keeps a new PlayerSkin whose materials are unassigned.
	/// </summary>
	public void SetMaterial(int index,OpponentSelector.OpponentType otType)
	{
		PlayerSkin playerSkin = new PlayerSkin();
		
		if(otType == OpponentSelector.OpponentType.AI)
		{
			playerSkin = Singleton<PlayerSkins>.Instance.ai[index];

		}
		else if (otType == OpponentSelector.OpponentType.Local)
		{
			playerSkin = Singleton<PlayerSkins>.Instance.players[index];
		}
		
		goPlayerArm.renderer.material = playerSkin.MatPlayerArm;
		goPlayerBottom.renderer.material = playerSkin.MatPlayerBottom;
		goPlayerFoot.renderer.material = playerSkin.MatPlayerFoot;
		goPlayerHat.renderer.material = playerSkin.MatPlayerHat;
		goPlayerHead.renderer.material = playerSkin.MatPlayerHead;
		goPlayerTop.renderer.material = playerSkin.MatPlayerTop;
		
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(anim.isPlaying == true)
		{
				// Example: with fCurrentHitTime 0.4, the first frame above 0.4 raises the event,
				// and the latch blocks later frames until the time is back at or below 0.4.
				if( anim[ anim.clip.name ].normalizedTime > fCurrentHitTime )
				{
					if(eventTriggered == false)
					{
						eventTriggered = true;
						OnHitGolfBall();
					}
				}
				else
				{
					eventTriggered = false;
				}
			
		}
		
        RaycastHit  hitInfo;
        if (Physics.Raycast(tHeightChecker.transform.position, Vector3.down,out hitInfo ,Mathf.Infinity))
		{
			
			float distance = hitInfo.distance;

			// Outside the band, for example fMinHeight 0.5, fMaxHeight 3 and a distance of 4, the
			// transparent shader is applied once.
			if(distance > fMaxHeight || distance < fMinHeight)
			{
				if(bIsOpaque == false)
				{
					SetMaterialsOpacity(false);
				}
			}
			
			
			// Strictly inside the band restores the visible shader; a distance exactly equal to
			// either bound changes nothing.
			if(distance < fMaxHeight && distance > fMinHeight)
			{
				if(bIsOpaque == true)
				{
					SetMaterialsOpacity(true);
				}
			}
			
			
		}
		else
		{
			// With no ground below, the transparent shader is applied on every frame.
			SetMaterialsOpacity(false);
		}
		
		Debug.DrawLine(tHeightChecker.transform.position,hitInfo.point, Color.cyan);
		
	}
	
	private void SetMaterialsOpacity(bool bIsVisible)
	{
		string shader = string.Empty;
		
		if(bIsVisible == true)
		{
			shader = sVisibleShader;
		}
		else
		{
			shader = sInvisibleShader;
		}
		
		goPlayerArm.renderer.material.shader = Shader.Find(shader);
		goPlayerBottom.renderer.material.shader = Shader.Find(shader);
		goPlayerFoot.renderer.material.shader = Shader.Find(shader);
		goPlayerHat.renderer.material.shader = Shader.Find(shader);
		goPlayerHead.renderer.material.shader = Shader.Find(shader);
		goPlayerTop.renderer.material.shader = Shader.Find(shader);	
		
		bIsOpaque = !bIsVisible;
		
	}
	
	/// <summary>
	/// Driver and putter have their own clip and hit time. Iron, wood and wedge all show the iron
	/// model and use the soft clip below power 0.5 and the hard clip otherwise. Clubs that are
	/// already shown are not hidden here.
	/// </summary>
	public void PlaySwingAnimationWithPower(float power,GolfClubType gct)
	{
		
		string swingAni = "IronSwingHard";
		
		switch(gct)
		{
			case GolfClubType.Driver:
			NGUITools.SetActive(goDriver,true);
			swingAni = "DriverSwing";
			fCurrentHitTime = fHitTimeDriver;
			break;

			case GolfClubType.Putter:
			NGUITools.SetActive(goPutter,true);
			swingAni = "PutterSwing";
			fCurrentHitTime = fHitTimePutter;
			break;
			
			case GolfClubType.Iron:
			NGUITools.SetActive(goIron,true);
			if(power < 0.5)
			{
				swingAni = "IronSwingSoft";
				fCurrentHitTime = fHitTimeIronSoft;
			}
			else
			{
				swingAni = "IronSwingHard";
				fCurrentHitTime = fHitTimeIronHard;	
			}
			break;
			
			case GolfClubType.Wood:
			NGUITools.SetActive(goIron,true);
			if(power < 0.5)
			{
				swingAni = "IronSwingSoft";
				fCurrentHitTime = fHitTimeIronSoft;
			}
			else
			{
				swingAni = "IronSwingHard";
				fCurrentHitTime = fHitTimeIronHard;	
			}
			break;
			
			case GolfClubType.Wedge:
			NGUITools.SetActive(goIron,true);
			if(power < 0.5)
			{
				swingAni = "IronSwingSoft";
				fCurrentHitTime = fHitTimeIronSoft;
			}
			else
			{
				swingAni = "IronSwingHard";
				fCurrentHitTime = fHitTimeIronHard;	
			}
			break;
			
		}
		
		anim.clip = anim.GetClip(swingAni);
		anim.Play();
		// The follow-up clip is named after the swing, e.g. "IronSwingSoft" queues
		// "IronSwingSoftPostSwingIdle", followed by the shared "PostSwingIdle".
		anim.PlayQueued(swingAni + "PostSwingIdle");
		anim.PlayQueued("PostSwingIdle");
		
	}
	
	/// <summary>
	/// Hides all three clubs, then shows the one for the type and plays its idle clip; a type that
	/// matches no case leaves every club hidden and plays nothing.
	/// </summary>
	public void StartPreSwingIdle(GolfClubType gct)
	{
		NGUITools.SetActive(goPutter,false);
		NGUITools.SetActive(goDriver,false);
		NGUITools.SetActive(goIron,false);
		
		string preSwingIdle = "DriverSwingIdle";
		
		switch(gct)
		{
			case GolfClubType.Driver:
			NGUITools.SetActive(goDriver,true);
			preSwingIdle = "DriverIdle";
			anim.clip = anim.GetClip(preSwingIdle);
			anim.Play();
			break;

			case GolfClubType.Putter:
			NGUITools.SetActive(goPutter,true);
			preSwingIdle = "PutterIdle";
			anim.clip = anim.GetClip(preSwingIdle);
			anim.Play();
			break;
			
			case GolfClubType.Iron:
			NGUITools.SetActive(goIron,true);
			preSwingIdle = "IronIdle";
			anim.clip = anim.GetClip(preSwingIdle);
			anim.Play();
			break;
			
			case GolfClubType.Wood:
			NGUITools.SetActive(goIron,true);
			preSwingIdle = "IronIdle";
			anim.clip = anim.GetClip(preSwingIdle);
			anim.Play();
			break;
			
			case GolfClubType.Wedge:
			NGUITools.SetActive(goIron,true);
			preSwingIdle = "IronIdle";
			anim.clip = anim.GetClip(preSwingIdle);
			anim.Play();
			break;
			
		}
		
		
	}
	
	private void OnHitGolfBall()
	{
		if( HitGolfBallEvent != null)
		{
			HitGolfBallEvent();
		}
	}
	
	
	/// <summary>
	/// Reskins the model with the skin at GameStatic.iLastWinner, shows the iron and plays
	/// "Success" followed by "Indifferent".
	/// </summary>
	public void PlayWinner(OpponentSelector.OpponentType otType)
	{
		SetMaterial(GameStatic.iLastWinner,otType);
		
		NGUITools.SetActive(goIron,true);
		anim.clip = anim.GetClip("Success");
		anim.Play();
		anim.PlayQueued("Indifferent");
	}
	
	
}
