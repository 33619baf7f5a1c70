/*
 * Turns raw touches, the left mouse button and an Android gamepad into tracked fingers and named
 * button and axis reads for the rest of the game, reached through the singleton Instance. Each
 * Update rebuilds the set of active fingers from Input.touches plus the mouse, fires OnFingerPress
 * for newcomers and OnFingerRelease plus the track's own OnRelease for fingers that disappeared,
 * and keeps m_fingersTracked as the live set. FingerIntersect and GetFingerByID read that set
 * between frames. Gamepad calls go to MogaInput only outside the editor, after Start has added
 * that component and registered the names below.
 */
using UnityEngine;
using System.Collections.Generic;

public class JabInput : JabSingleton<JabInput>
{
	//
	// Constants
    //
	public const string AButton 	= "AButton";
	public const string BButton		= "BButton";
	public const string XButton 	= "XButton";
	public const string YButton 	= "YButton";
	
    public const string XAxis		= "XAxis";
	public const string YAxis		= "YAxis";
	public const string ZAxis		= "ZAxis";
	
    public const string R2			= "R2";
    public const string L2			= "L2";
    public const string R1			= "R1";
    public const string L1			= "L1";
	
    public const string DPadUp		= "DPadUp";
    public const string DPadDown	= "DPadDown";
    public const string DPadLeft	= "DPadLeft";
    public const string DPadRight	= "DPadRight";
	
	// This integer ID is unique for the PC's mouse fingers
	public const int MouseID = int.MaxValue;
	
	//
	// Public members
	//
	
	/// <summary>
    /// Callback when a finger is pressed or if the client presses mouse anywhere
    /// so that callback can claim this finger 
    /// </summary>
    public FingerCallBack OnFingerPress;
	public delegate void FingerCallBack(FingerIDTrack _Track);
	
	/// <summary>
	/// Callback when a tracked finger or the mouse is released
	/// </summary> 
	public FingerCallBack OnFingerRelease;
	
	//
	// Private
	//
	Dictionary<int, FingerIDTrack> m_fingersTracked = new Dictionary<int, FingerIDTrack>();
	
	/// <summary>
	/// Reads the three registered axes as one vector on a device and gives Vector3.zero in the
	/// editor.
	/// </summary>
	public Vector3 Joypad_Tilt
	{
		get
		{
			if(!Application.isEditor)
				return new Vector3(
				MogaInput.GetAxis(XAxis),
				MogaInput.GetAxis(YAxis),
				MogaInput.GetAxis(ZAxis));
			
			return Vector3.zero;
		}
	}
	
	
    public bool GetJoyPadButtonDown(string _Key)
    {
        if (!Application.isEditor)
            return MogaInput.GetButtonDown(_Key);

        return false;
    }


    public bool GetJoyPadButton(string _Key)
    {
        if (!Application.isEditor)
            return MogaInput.GetButton(_Key);

        return false;
    }

    void Start()
    {
        if (!Application.isEditor)
        {
            gameObject.AddComponent<MogaInput>();

            // Each name is bound to one Android key code here, so a name must be registered before
            // GetJoyPadButton can report it.
            MogaInput.RegisterInputButton(AButton, AndroidKeyCode.BUTTON_A);
            MogaInput.RegisterInputButton(BButton, AndroidKeyCode.BUTTON_B);
            MogaInput.RegisterInputButton(XButton, AndroidKeyCode.BUTTON_X);
            MogaInput.RegisterInputButton(YButton, AndroidKeyCode.BUTTON_Y);

            MogaInput.RegisterInputAxis(XAxis, MogaAxisCode.X);
            MogaInput.RegisterInputAxis(YAxis, MogaAxisCode.Y);
            MogaInput.RegisterInputAxis(ZAxis, MogaAxisCode.Z);

            MogaInput.RegisterInputButton(R2, AndroidKeyCode.BUTTON_R2);
            MogaInput.RegisterInputButton(L2, AndroidKeyCode.BUTTON_L2);
            MogaInput.RegisterInputButton(R1, AndroidKeyCode.BUTTON_R1);
            MogaInput.RegisterInputButton(L1, AndroidKeyCode.BUTTON_L1);

            MogaInput.RegisterInputButton(DPadUp, AndroidKeyCode.DPAD_UP);
            MogaInput.RegisterInputButton(DPadDown, AndroidKeyCode.DPAD_DOWN);
            MogaInput.RegisterInputButton(DPadLeft, AndroidKeyCode.DPAD_LEFT);
            MogaInput.RegisterInputButton(DPadRight, AndroidKeyCode.DPAD_RIGHT);
        }
    }

    public bool CustomControllerConnected
    {
        get
        {
            if (!Application.isEditor)
            {
                // Only the Connected state counts as connected, and the editor always reports
                // false.
                if (MogaInput.GetControllerState() == MogaController.State.Connected)
                    return true;

                return false;
            }

            return false;
        }
    }

    /// <summary>
    /// Unlike the methods above, these trigger reads go to MogaInput without checking for the
    /// editor.
    /// </summary>
    public bool R1Trigger
    {
        get
        {
            return MogaInput.GetButton(R1);
        }
    }
    public bool L1Trigger
    {
        get
        {
            return MogaInput.GetButton(L1);
        }
    }
    public bool R2Trigger
    {
        get
        {
            return MogaInput.GetButton(R2);
        }
    }
    public bool L2Trigger
    {
        get
        {
            return MogaInput.GetButton(L2);
        }
    }
	public static Vector3 Tilt
	{
		get
		{
			return Instance.I_Tilt;
		}
	}
	
	/// <summary>
	/// On a device the accelerometer axes are turned a quarter: acceleration (0.2, 0.5, -0.8)
	/// becomes (0.5, -0.2, -0.8). The editor passes the values through unchanged.
	/// </summary>
	public Vector3 I_Tilt
	{
		get
		{
            Vector3 orig = Input.acceleration;
            if (!Application.isEditor)
            {
                return new Vector3(orig.y, -orig.x, orig.z);
            }
            else
            {
                return new Vector3(orig.x, orig.y, orig.z);
            }
		}
	}
	
	/// <summary>
	/// Linear scan of the tracked set, returning null when the ID is not tracked.
	/// </summary>
	public FingerIDTrack GetFingerByID(int _Id)
	{
		foreach (KeyValuePair<int, FingerIDTrack> data in m_fingersTracked)
		{
			if(data.Key == _Id)
			{
				return data.Value;
			}
		}
		
		return null;
	}
	
	
	public class FingerObjectIntersect
	{
		public GameObject Object;
		public Vector2 FingerPosition;
		public int FingerID;
		
		public FingerObjectIntersect(GameObject obj, Vector2 pos, int id)
		{
			Object = obj;
			FingerPosition = pos;
			FingerID = id;
		}
	}

    /// <summary>
    /// Method to check for object the finger is intersecting. Using the Raycat.
    /// </summary>
    /// <param name="_Cam">
    /// A <see cref="Camera"/> This is the Camera to use when casting a Ray.
    /// </param>
    /// <returns>
    /// A <see cref="List<GameObject>"/> returns a list of GameObject the finger touch
    /// </returns>
	public List<GameObject> FingerIntersect(Camera _Cam, int _Layer, out List<FingerIDTrack> _Finger)
	{
		List<GameObject> objs = new List<GameObject>();
		_Finger = new List<FingerIDTrack>();
		// Each tracked finger, including the mouse, casts from _Cam through its screen position,
		// up to the main camera's far clip distance. Only layer _Layer is hit, so _Layer 8 gives
		// mask 256.
		foreach(KeyValuePair<int, FingerIDTrack> data in m_fingersTracked)
		{
			Ray ray = _Cam.ScreenPointToRay(data.Value.Position); 
			RaycastHit hit;
			// Get the Screen point position
			if(Physics.Raycast(ray, out hit, Camera.main.farClipPlane, (1 << _Layer)))
			{
				if(m_fingersTracked.ContainsKey(data.Value.FingerID))
				{
					// An entry is added to _Finger only when the object is also added, so objs[i]
					// and _Finger[i] refer to the same hit.
					_Finger.Add (m_fingersTracked[data.Value.FingerID]);
				}
				
				objs.Add(hit.collider.gameObject);
			}
		}
		
		return objs;
	}
	
	
	public bool IsValidFinger(int _ID)
	{
		// Check for Mouse ID
		if(_ID == MouseID)
		{
			if(Input.GetMouseButton(0))
				return true;
		}
		
		foreach (Touch touch in Input.touches) {
			if(touch.fingerId == _ID)
				return true;
		}
		
		return false;
	}
		
	void Update ()
	{
		// Get All the finger touch
		Dictionary<int, FingerIDTrack> fingersUsedThisFrame = new Dictionary<int, FingerIDTrack>();
		foreach (Touch touch in Input.touches)
		{
			// A finger already tracked keeps its FingerIDTrack object, so callbacks and OnRelease
			// set on it survive across frames.
			FingerIDTrack track = GetFingerByID(touch.fingerId);
			if(track != null)
			{
				track.Position = touch.position;
				fingersUsedThisFrame.Add(touch.fingerId, track);
			}
			else
			{
				 FingerIDTrack newTrack = new FingerIDTrack()
				{
					FingerID = touch.fingerId,
					Position = touch.position
				};
				
				// The press callback runs before the track enters the tracked set, so a handler
				// can set OnRelease on it before it is stored.
				if(OnFingerPress != null)
					OnFingerPress(newTrack);
				
				fingersUsedThisFrame.Add(touch.fingerId, newTrack);
			}
		}
		
		// Get the PC mouse input
		if(Input.GetMouseButton(0))
		{
			// A fresh mouse track is built every frame. If the mouse is already tracked, only the
			// stored track's position is updated, and this new object is dropped by the final
			// loop.
			FingerIDTrack track = new FingerIDTrack()
			{
				FingerID = MouseID,
				Position = new Vector2(Input.mousePosition.x, Input.mousePosition.y)
			};
			
			fingersUsedThisFrame.Add(MouseID, track);
			
			// Check if this is a first time click
			// Meaning it didn't exist in the last frame
			if(m_fingersTracked.ContainsKey(MouseID))
			{
				m_fingersTracked[MouseID].Position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			}
			else
			{
				if(OnFingerPress != null)
					OnFingerPress(track);
			}
		}
		
		List<int> toRemove = new List<int>();
		// Check for any finger that lifted from last frame
		foreach (KeyValuePair<int, FingerIDTrack> data in m_fingersTracked)
		{
			// Fingers seen again this frame lose FirstPressed, so it stays true only for the frame
			// in which a finger first appears.
			if(!fingersUsedThisFrame.ContainsKey (data.Key))
			{
				toRemove.Add (data.Key);
			}
			else
				data.Value.FirstPressed = false;
		}
		
		// Remove any finger that doesn't exist anymore this frame
		foreach (int removeId in toRemove)
		{
			// The global release callback runs before the track's own OnRelease, and both run
			// before the entry is removed.
			if(OnFingerRelease != null)
				OnFingerRelease(m_fingersTracked[removeId]);
			if(m_fingersTracked[removeId].OnRelease != null)
				m_fingersTracked[removeId].OnRelease(m_fingersTracked[removeId]);
			
			m_fingersTracked.Remove (removeId);
		}
		
		// Update any current tracked finger
		foreach (KeyValuePair<int, FingerIDTrack> data in fingersUsedThisFrame) 
		{
			// Only new fingers are added, because existing tracks were reused or updated in place
			// above.
			if(!m_fingersTracked.ContainsKey (data.Key))
			{
				m_fingersTracked.Add (data.Key, data.Value);
			}
			
		}

    }

    /// <summary>
    /// One pressed finger or the mouse. A press handler may set OnRelease to be told when this
    /// finger lifts.
    /// </summary>
    public class FingerIDTrack
    {
        public int FingerID;
        public Vector2 Position;
        public FingerCallBack OnRelease;
        public bool FirstPressed = true;
    }
}
