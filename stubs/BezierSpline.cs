// Stand-in for the Bézier spline library, which can't be had here: cubic Bézier segments through
// control points given in the component's local space (point, control, control, point, control, ...),
// walked by distance along the curve.
using System.Collections.Generic;
using UnityEngine;

public class BezierSplineComponent : MonoBehaviour
{
	public Vector3[] points;

	public BaseSpline Spline { get { return new BaseSpline (points); } }
}

public class BaseSpline
{
	const int STEPS = 32;
	Vector3[] points;
	// Length of the curve up to each of STEPS samples a segment.
	List<float> lengths = new List<float> { 0 };

	public BaseSpline (Vector3[] points)
	{
		this.points = points;
		for (int i = 1; i <= (points.Length - 1) / 3 * STEPS; i++)
			lengths.Add (lengths [i - 1] + Vector3.Distance (Point (i - 1), Point (i)));
	}

	float Length { get { return lengths [lengths.Count - 1]; } }

	// The curve at sample position u (STEPS a segment), or its derivative.
	Vector3 Point (float u, bool derivative = false)
	{
		int segment = System.Math.Min ((int)(u / STEPS), (points.Length - 1) / 3 - 1);
		float t = u / STEPS - segment, s = 1 - t;
		Vector3 a = points [segment * 3], b = points [segment * 3 + 1], c = points [segment * 3 + 2], d = points [segment * 3 + 3];
		if (derivative)
			return 3 * s * s * (b - a) + 6 * s * t * (c - b) + 3 * t * t * (d - c);
		return s * s * s * a + 3 * s * s * t * b + 3 * s * t * t * c + t * t * t * d;
	}

	float SampleAt (float distance)
	{
		int i = 1;
		while (i < lengths.Count - 1 && lengths [i] < distance)
			i++;
		float span = lengths [i] - lengths [i - 1];
		return i - 1 + (span > 0 ? Mathf.Clamp ((distance - lengths [i - 1]) / span, 0, 1) : 0);
	}

	public SplineIterator GetIterator ()
	{
		return new SplineIterator (this);
	}

	public class SplineIterator
	{
		BaseSpline spline;
		Transform transform;
		float distance;

		public SplineIterator (BaseSpline spline)
		{
			this.spline = spline;
		}

		public void SetTransform (Transform transform)
		{
			this.transform = transform;
		}

		public void Iterate (float step)
		{
			distance = Mathf.Clamp (distance + step, 0, spline.Length);
		}

		public Vector3 GetPosition ()
		{
			return transform.TransformPoint (spline.Point (spline.SampleAt (distance)));
		}

		public Vector3 GetTangent ()
		{
			float u = spline.SampleAt (distance);
			return transform.TransformPoint (spline.Point (u) + spline.Point (u, true)) - transform.TransformPoint (spline.Point (u));
		}

		public float GetOffsetPercent ()
		{
			return distance / spline.Length;
		}
	}
}
