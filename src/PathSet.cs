/*
 * Keeps a pool of track pieces, wraps each in a PathUsage with an InUse flag, hands out random
 * unused pieces and takes them back. Start builds m_paths from the inspector array Paths, so it
 * must run before anything is drawn from the set. GetUsage also searches the extra lists in
 * AdditionalPathUsages. PathSetReset is an empty hook for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;
public class PathSet : JabJect {
    



	public ConnectPath[] Paths;
    protected int m_currentPathUse = 0;
    protected List<List<PathUsage>> AdditionalPathUsages = new List<List<PathUsage>>();
    protected List<PathUsage> m_paths = new List<PathUsage>();
    // Use this for initialization
    protected virtual void  Start () {
        foreach (ConnectPath _Path in Paths)
            m_paths.Add(new PathUsage(_Path));
    }


    /// <summary>
    /// Builds a new list on every call, keeping the original order of the pieces that are not in
    /// use.
    /// </summary>
    protected List<PathUsage> GetAvailablePaths(List<PathUsage> _Paths)
    {
        List<PathUsage> _availablePaths = new List<PathUsage>();
        for (int i = 0; i < _Paths.Count; i++)
        {
            if (!_Paths[i].InUse)
                _availablePaths.Add(_Paths[i]);
        }

        return _availablePaths;
    }
    protected List<PathUsage> GetAvailablePaths()
    {
        return GetAvailablePaths(m_paths);
    }

    protected List<PathUsage> GetUsedPaths()
    {
        List<PathUsage> _UsedPaths = new List<PathUsage>();
        for (int i = 0; i < m_paths.Count; i++)
        {
            if (m_paths[i].InUse)
                _UsedPaths.Add(m_paths[i]);
        }

        return _UsedPaths;
    }

    /// <summary>
    /// Picks one of the unused pieces at random and marks it in use until UnUsePath returns it. At
    /// least one unused piece must exist.
    /// </summary>
    public virtual ConnectPath GetAndUsePath()
    {
        List<PathUsage> _available = GetAvailablePaths();
        PathUsage _picked = _available[JabMath.RandomIntInRange(0, _available.Count)];
        _picked.InUse = true;
        return _picked.Connection;
    }

    public void UnUsePath(ConnectPath _Path)
    {
        
        // A piece that belongs to no list is ignored.
        PathUsage _usage = GetUsage(_Path);
        if (_usage != null)
            _usage.InUse = false;
    }


    /// <summary>
    /// Matches by reference, checking the main pool first and then each extra list in order.
    /// Returns null when nothing matches.
    /// </summary>
    protected PathUsage GetUsage(ConnectPath _Path)
    {
        // See if the path is the default paths (__PathsToUse when inspector editing)
        foreach(PathUsage _Use in m_paths)
        {
            if (_Use.Connection == _Path)
                return _Use;
        }

        // Go through all the other paths. Useful when we have different connecting pieces connecting.. paths(not used a lot)
        for (int i = 0; i < AdditionalPathUsages.Count; i++)
        {
            List<PathUsage> _additional = AdditionalPathUsages[i];
            for (int t = 0; t < _additional.Count; t++)
            {
                if (_additional[t].Connection == _Path)
                    return _additional[t];
            }
        }
        return null;
    }

    protected PathUsage RandomUnusedPath
    {
        get
        {
			// Keeps drawing random indices until one is unused, so it only returns while an unused
			// piece exists.
			while(true)
			{
				int i = JabMath.RandomIntInRange(0, m_paths.Count);
				if (!m_paths[i].InUse)
					return m_paths[i];
			}

        }
    }


    protected virtual void PathSetReset(ConnectPath _LastPath)
    {
        // Override to reset your regular plane spawing pathset. 
        // Used when switching from one set to another when the previous one has no choice but to return back. Then we need to reset it to make it ready again.
    }

    /// <summary>
    /// Pairs a piece with a flag that says whether it is currently placed in the active track.
    /// </summary>
    protected class PathUsage
    {
        public bool InUse = false;

        public PathUsage(ConnectPath _Path)
        {
            this.Connection = _Path;
        }
        public ConnectPath Connection
        {
            get;
            private set;
        }
    }
}
