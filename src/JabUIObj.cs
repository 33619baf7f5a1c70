using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tappable object, hit-tested each frame through ObjectCamera against its own collider, with the
/// mouse and with touches. A press over it calls MouseDown, which raises ClickedDelegate through
/// Clicked; the release of a press that began on it calls MouseUp, which raises ReleasedDelegate.
/// An override that skips the base call keeps that event quiet. Game time plays no part, so it
/// works while the game is paused.
/// </summary>
public class JabUIObj : JabJect
{
	public delegate void UIObjEvent(JabUIObj _Obj);

	/// <summary>
	/// The camera that sees this object; without it, or without an enabled collider, nothing hits.
	/// </summary>
	public Camera ObjectCamera;

	public UIObjEvent ClickedDelegate;
	public UIObjEvent ReleasedDelegate;

	// The pointer whose press began on this object: JabInput.MouseID for the mouse, else a finger id.
	bool m_pressed;
	int m_pressID;

	public virtual void Clicked()
	{
		if (ClickedDelegate != null)
		{
			ClickedDelegate(this);
		}
	}

	protected virtual void MouseDown(Vector3 _WorldHit)
	{
		Clicked();
	}

	protected virtual void MouseUp()
	{
		if (ReleasedDelegate != null)
		{
			ReleasedDelegate(this);
		}
	}

	protected virtual void Update()
	{
		if (m_pressed && !IsHeld(m_pressID))
		{
			// A release missed while this object was inactive is dropped, not reported late.
			m_pressed = false;
			if (IsReleasedNow(m_pressID))
			{
				MouseUp();
			}
		}

		RaycastHit hit;
		if (!m_pressed && Input.GetMouseButtonDown(0) && HitTest(Input.mousePosition, out hit))
		{
			Press(JabInput.MouseID, hit.point);
		}
		foreach (Touch touch in Input.touches)
		{
			if (!m_pressed && touch.phase == TouchPhase.Began && HitTest(touch.position, out hit))
			{
				Press(touch.fingerId, hit.point);
			}
		}
	}

	bool IsHeld(int _ID)
	{
		if (_ID == JabInput.MouseID)
		{
			return Input.GetMouseButton(0);
		}
		foreach (Touch touch in Input.touches)
		{
			if (touch.fingerId == _ID && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				return true;
			}
		}
		return false;
	}

	bool IsReleasedNow(int _ID)
	{
		if (_ID == JabInput.MouseID)
		{
			return Input.GetMouseButtonUp(0);
		}
		foreach (Touch touch in Input.touches)
		{
			if (touch.fingerId == _ID)
			{
				return true;
			}
		}
		return false;
	}

	void Press(int _ID, Vector3 _WorldHit)
	{
		m_pressed = true;
		m_pressID = _ID;
		MouseDown(_WorldHit);
	}

	bool HitTest(Vector3 _ScreenPos, out RaycastHit _Hit)
	{
		_Hit = new RaycastHit();
		if (ObjectCamera == null || collider == null || !collider.enabled)
		{
			return false;
		}
		return collider.Raycast(ObjectCamera.ScreenPointToRay(_ScreenPos), out _Hit, ObjectCamera.farClipPlane);
	}

	/// <summary>
	/// True when any of the fingers, cast again through ObjectCamera, hits this object's own collider.
	/// </summary>
	protected bool AnyIntersectingFingers(List<JabInput.FingerIDTrack> _Fingers)
	{
		return AnyFingerHits(_Fingers, false);
	}

	/// <summary>
	/// As AnyIntersectingFingers, counting only fingers in their first pressed frame.
	/// </summary>
	protected bool AnyFirstIntersectingFingers(List<JabInput.FingerIDTrack> _Fingers)
	{
		return AnyFingerHits(_Fingers, true);
	}

	bool AnyFingerHits(List<JabInput.FingerIDTrack> _Fingers, bool _FirstPressedOnly)
	{
		RaycastHit hit;
		foreach (JabInput.FingerIDTrack finger in _Fingers)
		{
			if ((!_FirstPressedOnly || finger.FirstPressed) && HitTest(finger.Position, out hit))
			{
				return true;
			}
		}
		return false;
	}
}
