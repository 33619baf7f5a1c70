/*
 * At Start the orbiter's Speed is set to zero, and it is stepped along its path DistanceInterval
 * at a time. At each step it records the position, the alpha and the normalized forward direction.
 * GetCachedPoint then looks up one of these stored samples by alpha, so the path does not have to
 * be evaluated again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CachePointInterval : PathOrbiter {

	public float DistanceInterval=10.0f;

	public class CachePoint
	{
		public float Alpha;
		public Vector3 Position;
				
		public Vector3 Forward;
	}
	
	List<CachePoint> m_points=new List<CachePoint>();
	protected override void Start()
	{
		base.Start();
		Speed=0.0f;

		float _Length=Path.Shape.CalcLengthOnce;
		SetAlpha(0.0f);

		// With length 25 and interval 10, the counter takes values 0, 10 and 20, giving three
		// samples. Each sample is taken after one more OffsetByDistance step, so the first lies
		// one interval past alpha 0.
		for(float PositionOnTrack=0.0f ; PositionOnTrack<=_Length ; )
		{
			if(PositionOnTrack>_Length)
			{
				SetAlpha(1.0f);
			}
			else
			{
				OffsetByDistance(DistanceInterval);
			}
			CachePoint _CachedPoint=new CachePoint();

			_CachedPoint.Position=Position;
			_CachedPoint.Alpha=Alpha;
			_CachedPoint.Forward=PathForward.normalized;
			m_points.Add(_CachedPoint);
		

			PositionOnTrack+=DistanceInterval;
		}

	}
	
	/// <summary>
	/// Scans points in order and returns the closest one, stopping once the distance to _Alpha grows;
	/// _Distance is unused.
	/// </summary>
	public CachePoint GetCachedPoint(float _Alpha , int _Distance)
	{
		CachePoint _ClosestPoint=null;

		float LastMarker=int.MaxValue;
		for(int Marker=0 ; Marker < m_points.Count ; Marker++)
		{
			
			if(_ClosestPoint==null || (  Mathf.Abs(LastMarker-_Alpha) >= Mathf.Abs(m_points[Marker].Alpha-_Alpha)))
			{
				
				_ClosestPoint=m_points[Marker];
				
			}
			//don't look any further
			else
			{
				
				break;
				
			}
			LastMarker=m_points[Marker].Alpha;
			
		}
		
		
		return _ClosestPoint;
	}

	
	

}
