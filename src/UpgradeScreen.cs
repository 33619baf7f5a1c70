/*
 * Shows and hides the upgrade menu as it slides, along with its back button, camera and renderers.
 * Start adds the back and slide-complete handlers, but only if the slider has none yet. It also
 * parks the back button 2 units low, pushes the slider out, and sets the ScrollArea limits from
 * the vertical extent of the slider's mesh renderers. Update stays idle until GameManager enters
 * Upgrades. While sliding in, it enables the camera, ScrollArea, renderers and buttons and raises
 * the back button. Once slid out, it disables them and goes idle again.
 */
using UnityEngine;
using System.Collections;

public class UpgradeScreen : JabSingleton<UpgradeScreen>
{
	public bool DestroyOnExit = false;
	public JabUiButton Back2;
	public SlideInUpgrades Slider;

	/// <summary>
	/// Optional callback raised from OnBack with this screen and null data.
	/// </summary>
	public JabJect.EventOccured OnBackPressed = null;
	
	float m_baseBackPosY = 0;
	/// <summary>
	/// Starts true so Update stays idle until the Upgrades state is first seen.
	/// </summary>
	bool m_noMoreUpdates = true;

	/// <summary>
	/// Repeats the Start setup after a 0.01 second wait when run as a coroutine. The null check on
	/// OnSlideComplete keeps the handlers from being added twice.
	/// </summary>
	IEnumerator DelayedStart()
	{
		yield return new WaitForSeconds(0.01f);
		if( Slider.OnSlideComplete == null )
		{
			Back2.ReleasedDelegate += OnBack;
			Slider.OnSlideComplete += this.OnSlideComplete;
		}
		
		m_baseBackPosY = Back2.LocalPosY;
		Back2.LocalPosY = m_baseBackPosY - 2;
		
		Slider.PushOut();
		camera.enabled = false;
		
		// Figure out how far to scroll
		MeshRenderer[] Renderers = Slider.GetComponentsInChildren<MeshRenderer>();
		// The extremes start inverted so that the first renderer sets both.
		float MinY = float.MaxValue;
		float MaxY = float.MinValue;
		foreach(MeshRenderer renderer in Renderers)
		{
			Vector3 Localized = Slider.transform.InverseTransformPoint(renderer.bounds.max);
			if(Localized.y > MaxY) MaxY = Localized.y;
			Localized = Slider.transform.InverseTransformPoint(renderer.bounds.min);
			if(Localized.y < MinY) MinY = Localized.y;
		}
		
		// The bottom screen edge, taken at the slider's depth and negated in this object's local
		// y, is both the scroll's start position and its lower limit.
		float localCameraUpper = -this.transform.InverseTransformPoint(camera.ScreenToWorldPoint(new Vector3(0, 0, Slider.LocalPosZ))).y;
		Slider.GetComponent<ScrollArea>().LocalPosY = localCameraUpper;
		Slider.GetComponent<ScrollArea>().LowerOffset = localCameraUpper;
		
		// Account for any off screen ones
		float ScrollAreaHeight = Mathf.Abs(MaxY - MinY);
		float screenHeight = this.transform.InverseTransformPoint(camera.ScreenToWorldPoint(new Vector3(0, camera.GetScreenHeight(), Slider.LocalPosZ))).y;
		// The upper limit is content height minus twice the top edge's local y. For example,
		// content 30 high with the top edge at 5 gives 20.
		Slider.GetComponent<ScrollArea>().UpperOffset = ScrollAreaHeight - screenHeight * 2;
		
	}
	
	protected void Start()
	{
		camera.enabled = false;
		if( Slider.OnSlideComplete == null )
		{
			Back2.ReleasedDelegate += OnBack;
			Slider.OnSlideComplete += this.OnSlideComplete;
		}
		
		m_baseBackPosY = Back2.LocalPosY;
		Back2.LocalPosY = m_baseBackPosY - 2;
		
		Slider.PushOut();
		camera.enabled = false;
		
		// Figure out how far to scroll
		MeshRenderer[] Renderers = Slider.GetComponentsInChildren<MeshRenderer>();
		// The extremes are kept in the slider's local space so that its position does not skew the
		// height.
		float MinY = float.MaxValue;
		float MaxY = float.MinValue;
		foreach(MeshRenderer renderer in Renderers)
		{
			Vector3 Localized = Slider.transform.InverseTransformPoint(renderer.bounds.max);
			if(Localized.y > MaxY) MaxY = Localized.y;
			Localized = Slider.transform.InverseTransformPoint(renderer.bounds.min);
			if(Localized.y < MinY) MinY = Localized.y;
		}
		
		// Sets the same scroll start and lower limit as DelayedStart does.
		float localCameraUpper = -this.transform.InverseTransformPoint(camera.ScreenToWorldPoint(new Vector3(0, 0, Slider.LocalPosZ))).y;
		Slider.GetComponent<ScrollArea>().LocalPosY = localCameraUpper;
		Slider.GetComponent<ScrollArea>().LowerOffset = localCameraUpper;
		
		// Account for any off screen ones
		float ScrollAreaHeight = Mathf.Abs(MaxY - MinY);
		float screenHeight = this.transform.InverseTransformPoint(camera.ScreenToWorldPoint(new Vector3(0, camera.GetScreenHeight(), Slider.LocalPosZ))).y;
		// Upper limit, worked the same way: content height minus twice the screen top's local y.
		Slider.GetComponent<ScrollArea>().UpperOffset = ScrollAreaHeight - screenHeight * 2;
	}
	
	public void SlideIn()
	{
		Slider.SlideIn();
	}
	
	/// <summary>
	/// Listeners are told before the slider leaves and GameManager goes back.
	/// </summary>
	void OnBack(JabUIObj _Button)
	{
		if(OnBackPressed != null)
		{
			OnBackPressed(this, null);
		}
		Slider.SlideOut();
		JabSingleton<GameManager>.Instance.GoBack();
	}
	
	/// <summary>
	/// _Data is unboxed as a float, so the event payload must be a boxed float or the cast throws. A
	/// zero payload never destroys the screen.
	/// </summary>
	void OnSlideComplete(JabJect _Sender, object _Data)
	{
		if(DestroyOnExit && (float)_Data != 0)
			GameObject.Destroy(gameObject);
			
	}
	
	
	protected void Update()
	{
		// Idle gate: nothing runs until GameManager reports the Upgrades state.
		if(m_noMoreUpdates)
		{
			if(JabSingleton<GameManager>.Instance.State == GameManager.GameState.Upgrades)
			{
				m_noMoreUpdates = false;
			}
			else
				return;
		}
		
		if(Slider.SlidingIn)
		{
			camera.enabled = true;
			GetComponentInChildren<ScrollArea>().enabled = true;
			
			Back2.LocalPosY = JabMath.MoveTowards(Back2.LocalPosY, m_baseBackPosY, 3f, 0.00001f);
			Renderer[] Renders = transform.GetComponentsInChildren<Renderer>();
			// Toggling is skipped when the first renderer already has the target state.
			if(!Renders[0].enabled)
			{
				for( int next = 0; next < Renders.Length; next++ )
				{
					Renders[next].enabled = true;
					if(Renders[next].GetComponent<JabUiButton>())
						Renders[next].GetComponent<JabUiButton>().enabled = true;
				}
			}
			
		}
		else if(Slider.SlidedOut && camera.enabled)
		{
			GetComponentInChildren<ScrollArea>().enabled = false;
			camera.enabled = false;
			
			Renderer[] Renders = transform.GetComponentsInChildren<Renderer>();
			if(Renders[0].enabled)
			{
				for( int next = 0; next < Renders.Length; next++ )
				{
					Renders[next].enabled = false;
					if(Renders[next].GetComponent<JabUiButton>())
						Renders[next].GetComponent<JabUiButton>().enabled = false;
				}
			}

			// Returns to idle until the next visit to Upgrades.
			m_noMoreUpdates = true;
		}
		
		// Outside Upgrades, the back button eases toward its parked spot 2 units below its base.
		if(JabSingleton<GameManager>.Instance.State != GameManager.GameState.Upgrades)
		{
			Back2.LocalPosY = JabMath.MoveTowards(Back2.LocalPosY, ( m_baseBackPosY - 2 ), 3f, 0.00001f);
		}
	}
	
}
