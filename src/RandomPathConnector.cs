/*
 * Keeps the ordered list of active track pieces drawn from one of several PathSets and connects
 * each piece to its neighbour. PreloadPaths fills the list at the start. AddNewPathToEnd then
 * returns the front piece to its set and appends a fresh random one, so the number of pieces stays
 * the same as play moves on. NextPath and PreviousPath give a piece's neighbours and return null
 * at the ends. The OnPathConnect, OnPathDisconnect and OnNewPathPlace events fire as pieces join,
 * leave and are placed. ActivePathSet and NewPathSet choose which set new pieces come from, and
 * Update remembers the previous set when that choice changes.
 */
using UnityEngine;
using System.Collections.Generic;
public class RandomPathConnector : JabJect {

    public PathSet[] PathSets;
    public EventOccured OnPathConnect;
    public EventOccured OnPathDisconnect;
    public EventOccured OnNewPathPlace;
    private PathSet m_currentPathset; // Used so we know if we've just changed pathsets
    private PathSet m_previousPathset; // Used for paths that use multiple pathsets (road planes that can go backwards)
    protected int m_activePathSet = 0; // which set of pieces to use to make our path, eg [0] = easy, [1] = hard etc.
    protected List<ConnectPath> m_activePaths = new List<ConnectPath>();

    public void ChangePath()
    {
        
        NewPathSet();
    }

    public List<ConnectPath> ActivePaths
    {
        get { return m_activePaths; }
    }

    public ConnectPath GetPath(int _Idx)
    {
        return m_activePaths[_Idx];
    }

    public int IndexOfActivePath(ConnectPath _Path)
    {
        return m_activePaths.IndexOf(_Path);
    }

    public ConnectPath LastPathPlaced
    {
        get { return m_activePaths[m_activePaths.Count - 1]; }
    }

    public int ActivePathCount
    {
        get { return m_activePaths.Count; }
    }

    public ConnectPath GetNextPathDetails(ConnectPath _Path)
    {
        // With an empty list the result is null. A null argument gives the first piece; otherwise
        // the result is the piece after the one given, or null after the last.
        if (m_activePaths.Count > 0)
        {
            if (_Path != null)
            {
                int _Next = m_activePaths.IndexOf(_Path) + 1;
                return _Next < m_activePaths.Count ? m_activePaths[_Next] : null;
            }
            else
            {
                return m_activePaths[0];
            }

        }
        return null;
    }

    /// <summary>
    /// Returns null for the first piece or for a piece that is not in the list.
    /// </summary>
    public ConnectPath PreviousPath(ConnectPath _Path)
    {
        for (int i = 0; i < m_activePaths.Count; i++)
        {
            if (m_activePaths[i] == _Path)
            {

                if (i > 0)
                    return m_activePaths[i - 1];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null for the last piece or for a piece that is not in the list.
    /// </summary>
    public ConnectPath NextPath(ConnectPath _Path)
    {
        for (int i = 0; i < m_activePaths.Count - 1; i++)
        {
            if (m_activePaths[i] == _Path)
            {
                return m_activePaths[i + 1];
            }
        }
        return null;
    }

    private void IncrementOrDecrement(ref int _Val, bool _Increment)
    {
        if (_Increment)
            _Val = _Val + 1;
        else
            _Val = _Val - 1;
    }

    /// <summary>
    /// The newly added piece is connected to the former last piece's shape.
    /// </summary>
    public void AddPath(ConnectPath _Path)
    {
        m_activePaths.Add(_Path);
        if (m_activePaths.Count > 1)
        {



			_Path.ConnectTo(m_activePaths[m_activePaths.Count - 2].GetComponent<MegaShape>());
        }
        if (OnPathConnect != null)
            OnPathConnect(this, _Path);
    }

    public void PreloadPaths(int _NumPaths)
    {
        // Draws pieces from the current set until the list holds _NumPaths.
        while (m_activePaths.Count < _NumPaths)
        {
            ConnectPath _New = PathSets[m_activePathSet].GetAndUsePath();
            m_activePaths.Add(_New);
            if (OnPathConnect != null)
                OnPathConnect(this, _New);
        }

        // The first piece is placed at the origin with no predecessor.
        m_activePaths[0].transform.position = Vector3.zero;
        m_activePaths[0].ConnectTo(null);
        // Each pass connects pieces to their predecessors from the back, so a piece sees its
        // predecessor's update only in the next pass. Count - 1 passes carry the change from the
        // head to the last piece.
        for (int i = 0; i < m_activePaths.Count - 1; i++)
        {
            for (int t = m_activePaths.Count - 1; t > 0; t--)
            {
                m_activePaths[t].ConnectTo(m_activePaths[t - 1].GetComponent<MegaShape>());
            }
        }

        // Resynch and placement only run when a listener is attached.
        if (OnNewPathPlace != null)
            for (int i = 0; i < m_activePaths.Count; i++)
            {
                m_activePaths[i].Resynch();
                OnNewPathPlace(m_activePaths[i], null);
            }

    }


    public void AddNewPathToEnd()
    {

        // Needs at least two pieces. The front piece goes back to the current set, and also to the
        // previous set, since it may have been drawn from there.
        ConnectPath _Front = m_activePaths[0];
        PathSets[m_activePathSet].UnUsePath(_Front);
        if (m_previousPathset != null)
        {
            print("################WAT#####################");
            m_previousPathset.UnUsePath(_Front);
        }
        // Detaching the second piece makes it the new head.
        m_activePaths[1].ConnectTo(null);
        if (OnPathDisconnect != null)
        {
            // The event fires before removal, so listeners still see the leaving piece at index 0.
            OnPathDisconnect(this, m_activePaths[0]);
        }
        m_activePaths.RemoveAt(0);

        ConnectPath _New = PathSets[m_activePathSet].GetAndUsePath();
        m_activePaths.Add(_New);
        _New.ConnectTo(m_activePaths[m_activePaths.Count - 2].GetComponent<MegaShape>());

        if (OnPathConnect != null)
            OnPathConnect(this, _New);
        if (OnNewPathPlace != null)
            OnNewPathPlace(_New, null);
    }

    protected void Update()
    {
        // Remembers the previous set whenever the active set index changes.
        if (m_currentPathset != PathSets[m_activePathSet])
        {
            m_previousPathset = m_currentPathset;
            m_currentPathset = PathSets[m_activePathSet];
        }
    }

    public int ActivePathSet
    {
        set {
            m_activePathSet = value;
        }
        get { return m_activePathSet; }
    }

    public void NewPathSet()
    {

        // Redraws until the index differs from the current one. With a single set, that set is
        // kept.
        int i = RandomPathSetIndex;
        while (i == m_activePathSet && PathSets.Length > 1)
        {
            i = RandomPathSetIndex;
        }
        m_activePathSet = i;
    }
    private int RandomPathSetIndex
    {
        get { return JabMath.RandomIntInRange(0, PathSets.Length); }
    }
}
