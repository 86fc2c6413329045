/*
 * Holds an editable 2D path as a list of vertices plus a closed flag, and provides the spline,
 * facing and geometry routines that terrain components build from it. Editing methods change
 * pathVerts in place and then call NotifyPathUpdate, so every IFerr2DPathComponent on the same
 * GameObject can react. GenerateControlPath cuts the path into runs whose segments face the same
 * side with GenerateBrokenPath, can attach the closing segment of a closed path with
 * RejoinBrokenPath, and then fills each run with spline points through InterpolatePath, which
 * samples InterpolatePositionTNB. The static helpers keep no state and work only on the lists
 * passed to them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Ferr;

/// <summary>
/// Registers the component under the Ferr2D/Path entry of Unity's Add Component menu.
/// </summary>
[AddComponentMenu("Ferr2D/Path")]
public class Ferr2D_Path : MonoBehaviour
{
    /// <summary>
    /// When true, the last vertex links back to the first: ClosestIndexToPoint tests that extra
    /// segment, and GenerateControlPath adds the first point again after interpolating.
    /// </summary>
    public bool closed = false;
    /// <summary>
    /// Vertices are offsets from the GameObject's position; PivotPath adds the transform's x and y
    /// to their average to get a world point.
    /// </summary>
    public List<Vector2> pathVerts = new List<Vector2>();

    public int Count { get { return pathVerts.Count; } }

    
    /// <summary>
    /// Deserializes the path from a string.
    /// </summary>
    /// <param name="data">The string which is the serialized path.</param>
    public void DeSerialize(string data)
    {
        // Parses the text and passes the result to the JSONValue overload, so both entry points
        // fill the path the same way.
        DeSerialize(JSON.Parse(data));
    }
    
    /// <summary>
    /// Deserializes the path from data.
    /// </summary>
    /// <param name="data">The JSON object containing the serialized version of the path.</param>
    public void DeSerialize(JSONValue data)
    {
        closed = data["closed", false];
        // A fresh list replaces the old one, so loading discards all earlier points instead of
        // appending to them.
        pathVerts = new List<Vector2>();
        object[] verts = data["verts", new object[0]];
        for (int i =0; i< verts.Length;i++)
        {
            
            // Entries that are not JSONValue objects are skipped without error, so the loaded path
            // can be shorter than the verts array.
            if ( verts[i] is JSONValue)
            {
            JSONValue v = verts[i] as JSONValue;
                // Element 0 is read as x and element 1 as y, the layout Serialize writes, with 0f
                // given as the second indexer argument for each.
                pathVerts.Add(new Vector2(v[0, 0f], v[1, 0f]));
            }
        }
    }

    /// <summary>
    /// Serializes the path into a JSON object.
    /// </summary>
    /// <returns>The serialized version of the path.</returns>
    public JSONValue Serialize()
    {
        JSONValue data = new JSONValue();
        data["closed"] = JSONValue.From(closed);
        // Each vertex becomes a two-element JSONValue holding x at index 0 and y at index 1, which
        // is the order DeSerialize reads back.
        object[] verts = new object[pathVerts.Count];
        for (int i = 0; i < pathVerts.Count; i++)
        {
            JSONValue v = new JSONValue();
            v[0] = JSONValue.From(pathVerts[i].x);
            v[1] = JSONValue.From(pathVerts[i].y);
            verts[i] = v;
        }
        data["verts"] = JSONValue.From(verts);
        return data;
    }
    
    
    
    /// <summary>
    /// Pivot the path around the midpoint of all verticies.
    /// </summary>
    public void PivotPath()
    {
        // find the midpoint
        Vector2 mid = Vector2.zero;
        for (int i = 0; i < pathVerts.Count; i++)
            mid += pathVerts[i];
        // Uses the average of the vertices, not the bounding-box centre, so a cluster of points
        // pulls the pivot towards it. Example: (0,0), (2,0) and (4,6) average to (2,2).
        mid /= pathVerts.Count;
        // add the gameobject midpoint
        mid += new Vector2(transform.position.x, transform.position.y);
        // offset verts to make the midpoint 0
        Vector2 trans = mid - new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        // Every vertex shifts by the same amount and the transform is then moved to mid with its z
        // kept, so the object's position takes up the offset removed from the points.
        for (int i = 0; i < pathVerts.Count; i++)
            pathVerts[i] -= trans;
        // set gameobject position
        gameObject.transform.position = new Vector3(mid.x, mid.y, gameObject.transform.position.z);

        // update all things
        NotifyPathUpdate(true);
    }

    /// <summary>
    /// Flip this path's x coordinates.
    /// </summary>
    public void FlipPathX()
    {
        // flip all points over
        for (int i = 0; i < pathVerts.Count; i++)
            pathVerts[i] = new Vector2(pathVerts[i].x * -1, pathVerts[i].y);
        // reverse winding
        pathVerts.Reverse();
        // update all things
        NotifyPathUpdate(true);
    }

    /// <summary>
    /// Flip this path's y coordinates.
    /// </summary>
    public void FlipPathY()
    {
        // flip all points over
        for (int i = 0; i < pathVerts.Count; i++)
            pathVerts[i] = new Vector2(pathVerts[i].x, pathVerts[i].y * -1);
        // reverse winding
        pathVerts.Reverse();
        // update all things
        NotifyPathUpdate(true);
    }

    /// <summary>
    /// Reverses the winding of this path.
    /// </summary>
    public void ReverseWinding()
    {
        // reverse winding
        pathVerts.Reverse();
    }

    /// <summary>
    /// Rotate this path.
    /// </summary>
    /// <param name="counter">Rotate counter clockwise?</param>
    /// <param name="angle">An angle in degrees.</param>
    public void RotatePath(bool counter, float angle)
    {
        // compensate for the right/left neighbors swapping
        angle *= counter ? -1 : 1;
        // get our transformation matrix
        Quaternion rotate = Quaternion.Euler(0, 0,angle);
        // rotate each point
        for (var i = 0; i < pathVerts.Count; i++)
        {
            // rotate and store it back!
            pathVerts[i] = rotate * pathVerts[i];
        }
        // update all things
        NotifyPathUpdate(true);
    }

    /// <summary>
    /// Informs components that the path was updated.
    /// </summary>
    /// <param name="regenerate">Should components regenerate themselves?</param>
    public void NotifyPathUpdate(bool regenerate)
    {
        // GetComponents only returns components on this same GameObject, so children and parents
        // are not told; regenerate is passed through unchanged.
        var sprites = gameObject.GetComponents<IFerr2DPathComponent>();
        for (var i = 0; i < sprites.Length; i++ )
            sprites[i].OnPathUpdate(regenerate);
    }

    /// <summary>
    /// Tells all terrain with a collider to update their collider.
    /// </summary>
    public void RefreshCollider()
    {
        // Only Ferr2DT_PathTerrain components on this GameObject whose createCollider flag is set
        // get RecalculateCollider.
        var terrain = gameObject.GetComponents<Ferr2DT_PathTerrain>();
        for (var i = 0; i < terrain.Length; i++)
        {
            var t = terrain[i];
            if (!t.createCollider) continue;
            t.RecalculateCollider();
        }
    }

    /// <summary>
    /// Adds a new path vert.
    /// </summary>
    /// <param name="vert"></param>
    public void AddPathPoint(Vector2 vert)
    {
        // Appends to the end without calling NotifyPathUpdate, so callers that need components
        // rebuilt have to notify them afterwards.
        pathVerts.Add(vert);
    }

    /// <summary>
    /// Gets the path point closest to the given position.
    /// </summary>
    /// <returns>The path point closest to the given position.</returns>
    /// <param name="pos">Position.</param>
    public int ClosestIndexToPoint(Vector2 pos)
    {
        // An empty path has no segment, so -1 signals that no index exists.
        if (pathVerts.Count <= 0)
            return -1;

        float mindist = float.MaxValue;
        int bestindex = -1;

        // Closed paths test Count segments, including the one from the last vertex back to the
        // first; open paths test Count-1.
        int tracecount = 0;
        if (closed)
            tracecount = pathVerts.Count;
        else
            tracecount = pathVerts.Count - 1;

        for (int i = 0; i < tracecount; i++)
        {
            int inext;
            // Only reached on closed paths, where the last vertex pairs with vertex 0.
            if (i == pathVerts.Count - 1)
                inext = 0;
            else
                inext = i + 1;

            // unified line code
            Vector2 closest = ClosestPointOnLine(pathVerts[i], pathVerts[inext], pos, true);
            // find distance
            float dist = (pos - closest).SqrMagnitude();

            // record best index
            if (dist < mindist)
            {
                // The result is the index of the segment's start vertex, and the strict comparison
                // keeps the earliest segment on ties.
                mindist = dist;
                bestindex = i;
            }
        }

        // For open paths the end vertex is compared with the best segment distance, and an equal
        // or smaller distance makes Count-1 the result; the start vertex likewise makes 0. Segment
        // indices only reach Count-2.
        // Example: points (0,0),(1,0) and pos (5,0): segment 0 is at squared distance 16 and so is
        // the end vertex, so index 1 is returned.
        if(!closed)
        {
            float dist = (pos - pathVerts[pathVerts.Count - 1]).SqrMagnitude();
            if (dist <= mindist) bestindex = pathVerts.Count - 1;

            dist = (pos - pathVerts[0]).SqrMagnitude();
            if (dist <= mindist) bestindex = 0;
        }

        return bestindex;
    }

    /// <summary>
    /// Gets the points copy of this path.
    /// </summary>
    /// <returns></returns>
    public List<Vector2> CopyPathPoints()
    {
        // Vector2 is a struct, so the new list holds independent values, and changing it leaves
        // pathVerts alone.
        List<Vector2> verts = new List<Vector2>(pathVerts);
        return verts;
    }
    
    /// <summary>
    /// Generates extra controlpoints for a path.
    /// </summary>
    /// <param name="interpDist">The distance to interpolate within</param>
    /// <returns>A list of verticies.</returns>
    public List<Vector2> GenerateControlPath(float interpDist, bool computeTangents, bool tangentHardEdges)
    {
        List<Vector2> controlverts = new List<Vector2>();
        // With computeTangents the path is first cut into runs that face one direction. Each run
        // is smoothed on its own, so the spline never bends across a vertex where the facing
        // changes.
        if (computeTangents)
        {
            List<Ferr2DT_TerrainDirection> directions;
            // The split uses pure geometry: no known directions are passed, and toleft and
            // lastpointspecial are both false.
            List<List<int>> result = GenerateBrokenPath(pathVerts, out directions, null, false, false);
            
            // For closed paths the closing segment is joined to a run or given one of its own,
            // with computeTangents (always true in this branch) as toleft and tangentHardEdges as
            // fey.
            if(closed)
                RejoinBrokenPath(pathVerts, ref result, ref directions, computeTangents, tangentHardEdges);
            // for each broken path
            if (result.Count > 1)
            {
                // Each run is interpolated as an open path built only from its own points.
                for (int s = 0; s < result.Count;s++)
                {
                    var res = InterpolatePath(ExtractPath(pathVerts, result[s]), interpDist, false);
                    // Neighbouring runs share their break vertex, so every run after the first
                    // drops its first point to avoid a duplicate in the output.
                    if (s != 0)
                        if (res.Count > 0)
                            res.RemoveAt(0);
                    controlverts.AddRange(res);
                }
            }
            else
            {
                // A single run means the facing never changes, so the whole path is smoothed in
                // one pass with the real closed flag.
                controlverts = InterpolatePath(pathVerts, interpDist, closed);
                // InterpolatePath does not repeat the start point, so the first vertex is added to
                // close the loop in the output.
                if (closed)
                    controlverts.Add(pathVerts[0]);
            }
        }
        else
        {
            // Without tangents the path is always smoothed in one pass, closed as above.
            controlverts = InterpolatePath(pathVerts, interpDist, closed);
            if (closed)
                controlverts.Add(pathVerts[0]);
        }
        return controlverts;
    }

    /// <summary>
    /// Gets the rect that contains all verticies.
    /// </summary>
    /// <returns>The rect.</returns>
    public Rect GetRect()
    {
        // Bounds are in the same local coordinates as pathVerts and use CreateEncapsulatingRect's
        // top-edge and negative-height layout.
        return CreateEncapsulatingRect(pathVerts);
    }

    /// <summary>
    /// Finds the averaged normal at a control point.
    /// </summary>
    /// <returns>The normal.</returns>
    public static Vector2 InterpolateNormals(List<Vector2> controlPoints, int index, bool closed)
    {
        // With fewer than two points no neighbour exists, so straight up is returned.
        if (controlPoints.Count < 2)
            return Vector2.up;

        // for closed paths, from indicies end-1-> end == start-1->start, so I've hacked it to allow choosing proper endpoints for neighbor points
        Vector2 me;
        // On closed lists the last entry is treated as a copy of entry 0, so index Count-1 uses
        // point 0 and its neighbours wrap past that copy.
        if (closed && index == controlPoints.Count - 1)
            me = controlPoints[0];
        else
            me = controlPoints[index];

        Vector2 P0 = Vector2.zero;
        // Previous neighbour: closed lists wrap to Count-2 to skip the copied end, and open lists
        // mirror the next point through me, giving a straight continuation.
        if (index - 1 < 0)
        {
            if (closed)
                P0 = controlPoints[controlPoints.Count - 2];
            else
                P0 = me - (controlPoints[index + 1] - me);
        }
        else
            P0 = controlPoints[index - 1];
        
        Vector2 P1 = Vector2.zero;
        // Next neighbour, chosen the same way: closed lists wrap to entry 1, and open lists mirror
        // the previous point through me.
        if (index + 1 > controlPoints.Count - 1)
        {
            if (closed)
                P1 = controlPoints[1];
            else
                P1 = me - (controlPoints[index - 1] - me);
        }
        else
            P1 = controlPoints[index + 1];
        
        P0 -= me;
        P1 -= me;

        P0.Normalize();
        P1.Normalize();
        // The incoming direction is turned by +90 degrees and the outgoing one by -90, so both
        // land on the same side and their average is the bisector. Example: (0,0),(1,0),(2,0) at
        // index 1 gives (0,-1) for both and returns (0,-1).
        P0 = new Vector2(-P0.y, P0.x);
        P1 = new Vector2(P1.y, -P1.x);

        var mid = (P0 + P1) / 2;
        mid.Normalize();
        return mid;
    }

    /// <summary>
    /// Finds the line normals.
    /// </summary>
    /// <returns>The interpolated normal.</returns>
    public static Vector2 InterpolateNormal(List<Vector2> controlPoints, int index, float t, bool closed)
    {
        // Estimates the tangent by sampling the curve at t and at t+0.01, then returns its
        // right-hand perpendicular, so a direction of (1,0) yields (0,-1).
        var a = InterpolatePosition(controlPoints, index, t, closed);
        var b = InterpolatePosition(controlPoints, index, t + 0.01f, closed);

        var dir = b - a;
        dir.Normalize();
        return new Vector2(dir.y, -dir.x);
    }

    /// <summary>
    /// Interpolates the position.
    /// </summary>
    /// <returns>The interpolated position.</returns>
    public static Vector2 InterpolatePosition(List<Vector2> controlPoints, int index, float t, bool closed)
    {
        int i0, i1, i2, i3;
        // Chooses the four control indices around the segment from index to index+1; open lists
        // clamp, so at either end a missing neighbour repeats the end point.
        if (closed)
        {
            // Closed lists wrap i0 to the last entry when index is 0.
            if (index - 1 < 0)
                i0 = controlPoints.Count - 1;
            else
                i0 = index - 1;
        }
        else
            i0 = Mathf.Clamp(index - 1, 0, controlPoints.Count - 1);
        i1 = index;
        // On closed lists i2 and i3 wrap modulo Count-1. Example: with Count 5 and index 3, i2 is
        // 0 and i3 is 1.
        if (closed)
            i2 = (index + 1) % (controlPoints.Count - 1);
        else
            i2 = Mathf.Clamp(index + 1, 0, controlPoints.Count - 1);
        if (closed)
            i3 = (index + 2) % (controlPoints.Count - 1);
        else
            i3 = Mathf.Clamp(index + 2, 0, controlPoints.Count - 1);
        return new Vector2(
            Interpolate1D(controlPoints[i0].x, controlPoints[i1].x, controlPoints[i2].x, controlPoints[i3].x, t),
            Interpolate1D(controlPoints[i0].y, controlPoints[i1].y, controlPoints[i2].y, controlPoints[i3].y, t));
    }

    /// <summary>
    /// Interpolates the normal from the derivative of the catmull-rom path.
    /// </summary>
    /// <returns>The interpolated normal.</returns>
    public static Vector2 InterpolateNormalTNB(List<Vector2> controlPoints, int index, float t, bool closed, float tension = 0, float bias = 0)
    {
        // t is clamped to 0..1 before the derivative is taken, and the tangent (x,y) becomes
        // (y,-x), the same right-hand side InterpolateNormal uses.
        var vec = InterpolateDerivativeTNB(controlPoints, index, Mathf.Clamp01(t), closed, tension, bias);
        return new Vector2(vec.y, -vec.x).normalized;
    }
    
    /// <summary>
    /// Interpolates the position on the catmull-rom path.
    /// </summary>
    /// <param name="controlPoints">List of control points.</param>
    /// <param name="index">Index.</param>
    /// <param name="t">T in the range of 0 to 1.</param>
    /// <returns>The interpolated position.</returns>
    public static Vector2 InterpolatePositionTNB(List<Vector2> controlPoints, int index, float t, bool closed,float tension = 0, float bias = 0)
    {
        int i0, i1, i2, i3;
        // Closed lists wrap i0 to Count-2 at index 0 and take i2 and i3 modulo Count. Open lists
        // clamp to the ends, so the first and last segments reuse their end points as outer
        // neighbours. Example: closed, Count 4, index 3 gives i0 2, i2 0, i3 1.
        if (closed)
        {
            if (index - 1 < 0)
                i0 = controlPoints.Count - 2;
            else
                i0 = index - 1;
        }
        else
            i0 = Mathf.Clamp(index - 1, 0, controlPoints.Count - 1);
        i1 = index;
        if (closed)
            i2 = (index + 1) % (controlPoints.Count);
        else
            i2 = Mathf.Clamp(index + 1, 0, controlPoints.Count - 1);
        if (closed)
            i3 = (index + 2) % (controlPoints.Count);
        else
            i3 = Mathf.Clamp(index + 2, 0, controlPoints.Count - 1);
        return new Vector2(
            Interpolate1DTNB(controlPoints[i0].x, controlPoints[i1].x, controlPoints[i2].x, controlPoints[i3].x, t, tension, bias),
            Interpolate1DTNB(controlPoints[i0].y, controlPoints[i1].y, controlPoints[i2].y, controlPoints[i3].y, t, tension, bias));
    }
    
    /// <summary>
    /// Interpolates the derivative of the catmull-rom path.
    /// </summary>
    /// <param name="controlPoints">List of control points.</param>
    /// <param name="index">Index.</param>
    /// <param name="t">T in the range of 0 to 1.</param>
    /// <returns>The interpolated derivative.</returns>
    public static Vector2 InterpolateDerivativeTNB(List<Vector2> controlPoints, int index, float t, bool closed,float tension = 0, float bias = 0)
    {
        int i0, i1, i2, i3;
        if (closed)
        {
            if (index - 1 < 0)
                i0 = controlPoints.Count - 2;
            else
                i0 = index - 1;
        }
        else
            i0 = Mathf.Clamp(index - 1, 0, controlPoints.Count - 1);
        i1 = index;
        if (closed)
            i2 = (index + 1) % controlPoints.Count;
        else
            i2 = Mathf.Clamp(index + 1, 0, controlPoints.Count - 1);
        if (closed)
            i3 = (index + 2) % controlPoints.Count;
        else
            i3 = Mathf.Clamp(index + 2, 0, controlPoints.Count - 1);
        // bias and tension are passed in the order Interpolate1DDerivativeTNB declares them, bias
        // first.
        return new Vector2(
            Interpolate1DDerivativeTNB(controlPoints[i0].x, controlPoints[i1].x, controlPoints[i2].x, controlPoints[i3].x, t, bias, tension),
            Interpolate1DDerivativeTNB(controlPoints[i0].y, controlPoints[i1].y, controlPoints[i2].y, controlPoints[i3].y, t, bias, tension));
    }
    
    /// <summary>
    /// Interpolate the specified float array.
    /// </summary>
    /// <param name="controlpoints">Float array.</param>
    /// <param name="index">Index.</param>
    /// <param name="t">T in the range of 0 to 1.</param>
    /// <param name="closed">Is this a closed path?</param>
    /// <param name="tension"></param>
    /// <param name="bias"></param>
    /// <returns></returns>
    public static float InterpolateFloatTNB(List<float> controlpoints, int index, float t, bool closed,float tension = 0, float bias = 0)
    {
        // Uses the same index selection as InterpolatePositionTNB, so a float list kept parallel
        // to the points is sampled at matching places.
        int i0, i1, i2, i3;
        if (closed)
        {
            if (index - 1 < 0)
                i0 = controlpoints.Count - 2;
            else
                i0 = index - 1;
        }
        else
            i0 = Mathf.Clamp(index - 1, 0, controlpoints.Count - 1);
        i1 = index;
        if (closed)
            i2 = (index + 1) % controlpoints.Count;
        else
            i2 = Mathf.Clamp(index + 1, 0, controlpoints.Count - 1);
        if (closed)
            i3 = (index + 2) % controlpoints.Count;
        else
            i3 = Mathf.Clamp(index + 2, 0, controlpoints.Count - 1);
        return Interpolate1DTNB(controlpoints[i0], controlpoints[i1], controlpoints[i2], controlpoints[i3], t, tension, bias);
    }

    /// <summary>
    /// Interpolate a 1D catmull-rom.
    /// </summary>
    /// <returns>The interpolated position.</returns>
    static float Interpolate1D(float start, float middle, float end, float end2, float t)
    {
        // get these hermite coefficients
        float c3 = (end2 - end) - (start - middle);
        float c2 = (start - middle) - c3;
        float c1 = (end - start);
        // The cubic passes through middle at t=0 and end at t=1: at t=1 the terms sum to
        // (start-middle)+(end-start)+middle, which is end.
        float c0 = middle;

        // put it together as single pos
        return (c3 * t * t * t) + (c2 * t * t) + (c1 * t) + c0;
    }

    /// <summary>
    /// Linearly interpolates between two values.
    /// </summary>
    /// <returns>The interpolated value.</returns>
    static float Lerp(float start, float end, float t)
    {
        // Not clamped, so t outside 0..1 extrapolates. Example: start 2, end 6 and t 0.25 give 3.
        return start + (end - start) * t;
    }

    /// <summary>
    /// Interpolates a 1D catmull-rom spline.
    /// </summary>
    /// <param name="start">Floats.</param>
    /// <param name="middle">Middle.</param>
    /// <param name="end">End.</param>
    /// <param name="end2">End2.</param>
    /// <param name="t">T in range of 0 to 1</param>
    /// <param name="tension">Tension specified from -1 to 1</param>
    /// <param name="bias">Bias specified from -1 to 1</param>
    /// <returns>An interpolated point.</returns>
    static float Interpolate1DTNB(float start, float middle, float end, float end2, float t, float tension, float bias)
    {
        float tsq = t * t;
        float tforth = tsq * t;
        // mbias is the tangent at middle: the incoming and outgoing differences weighted by bias
        // and scaled by 1-tension. With both at 0 it becomes (end-start)/2, and with tension 1 it
        // is zero.
        float mbias = (((middle - start) * (1 + bias)) * (1 - tension) / 2) + (((end - middle) * (1 - bias)) * (1 - tension) / 2);

        // ebias is the same tangent taken at end, from the differences on either side of it.
        float ebias = (((end - middle) * (1 + bias)) * (1 - tension) / 2) + (((end2 - end) * (1 - bias)) * (1 - tension) / 2);
        
        // c0 to c3 are the cubic Hermite weights for the start value, start tangent, end tangent
        // and end value. At t=0 only c0 is 1, and at t=1 only c3 is 1, so the curve runs from
        // middle to end.
        float c0 = (2 * tforth) - (3 * tsq) + 1;
        float c1 = (tforth) - (2 * tsq) + t;
        float c2 =(tforth) - (tsq);
        float c3 =(-2 * tforth) + (3 * tsq);

        return (c0 * middle) + (c1 * mbias) + (c2 * ebias) + (c3 * end);
    }

    /// <summary>
    /// Initialize a 1D first derivative.
    /// </summary>
    /// <param name="start">Floats.</param>
    /// <param name="middle">Middle.</param>
    /// <param name="end">End.</param>
    /// <param name="end2">End2.</param>
    /// <param name="t">T in range of 0 to 1.</param>
    /// <returns>The interpolated derivative.</returns>
    static float Interpolate1DDerivativeTNB(float start, float middle, float end, float end2, float t, float bias,float tension)
    {
        float tsq = t * t;

        float mbias = (((middle - start) * (1 + bias)) * (1 - tension) / 2) + (((end - middle) * (1 - bias)) * (1 - tension) / 2);

        float ebias = (((end - middle) * (1 + bias)) * (1 - tension) / 2) + (((end2 - end) * (1 - bias)) * (1 - tension) / 2);

        // These are the t-derivatives of the Hermite weights in Interpolate1DTNB, with the value
        // terms already multiplied by middle and end; at t=0 the result is mbias and at t=1 it is
        // ebias.
        float c0 = (3 * tsq) - (4 * t) + 1;
        float c1 = (3 * tsq) - (2 * t);
        float c2 = (middle) * (6 * tsq - 6 * t);
        float c3 = (end) * ( 6 * (t) - 6 * tsq);

        return (c0 * mbias) + (c1 * ebias) + (c2 + c3);
    }

    /// <summary>
    /// Identifies the direction of the segment between two points.
    /// </summary>
    /// <returns>The direction.</returns>
    /// <param name="to">The point the segment goes to.</param>
    /// <param name="from">The point the segment comes from.</param>
    public static Ferr2DT_TerrainDirection FindDirection(Vector2 to, Vector2 from)
    {
        Vector2 normal = to - from;
        // The segment is turned +90 degrees and sorted by its larger axis, and equal magnitudes go
        // to Top or Bottom. Example: from (0,0) to (1,0) gives normal (0,1), so Top; from (0,0) to
        // (0,1) gives (-1,0), so Left.
        normal = new Vector2(-normal.y, normal.x);

        if (Mathf.Abs(normal.x) > Mathf.Abs(normal.y))
        {
            return normal.x < 0 ? Ferr2DT_TerrainDirection.Left : Ferr2DT_TerrainDirection.Right;
        }
        else
        {
            return normal.y < 0 ? Ferr2DT_TerrainDirection.Bottom : Ferr2DT_TerrainDirection.Top;
        }
    }

    /// <summary>
    /// Identifies the direction of the point depending on its position in the array.
    /// </summary>
    /// <returns>The direction.</returns>
    /// <param name="points">Points.</param>
    /// <param name="index">Index.</param>
    /// <param name="lastpoint">Set this to true if this path is a closed path and you're checking the last point.</param>
    public static Ferr2DT_TerrainDirection FindDirection(List<Vector2> points, int index, bool closed, bool lastpointspecial = false, List<Ferr2DT_TerrainDirection> knownabnormaldirections = null)
    {
        // An empty list has no segment, so Top is returned as a default.
        if (points.Count <= 0)
            return Ferr2DT_TerrainDirection.Top;

        int indexn = index + 1;
        // A negative index selects the closing segment from Count-2 to 0 when lastpointspecial is
        // set, and otherwise the first segment.
        if(index < 0)
        {
            if (lastpointspecial)
            {
                index = points.Count - 2;
                indexn = 0;
            }
            else
            {
                index = 0;
                indexn = 1;
            }
        }

        // A known direction other than None wins over the geometry, but only when the list has an
        // entry for every point.
        if (knownabnormaldirections != null)
            if (knownabnormaldirections.Count >= points.Count)
                if (knownabnormaldirections[index] != Ferr2DT_TerrainDirection.None)
                    return knownabnormaldirections[index];
                
        // At the last index there is no next point, so lastpointspecial uses index Count-1, and
        // otherwise the previous point is used, which takes the segment backwards.
        Vector2 normal = points[indexn > points.Count - 1 ? (lastpointspecial ? points.Count-1 : index-1) : indexn] - points[index];
        normal = new Vector2(-normal.y, normal.x);

        if (Mathf.Abs(normal.x) > Mathf.Abs(normal.y))
        {
            // Sorting matches the two-point overload, and closed then inverts it: Left and Right
            // swap, and Top and Bottom swap.
            return normal.x < 0 ? (closed ? Ferr2DT_TerrainDirection.Right : Ferr2DT_TerrainDirection.Left) : (closed ? Ferr2DT_TerrainDirection.Left : Ferr2DT_TerrainDirection.Right);
        }
        else
        {
            return normal.y < 0 ? (closed ? Ferr2DT_TerrainDirection.Top : Ferr2DT_TerrainDirection.Bottom) : (closed ? Ferr2DT_TerrainDirection.Bottom : Ferr2DT_TerrainDirection.Top);
        }
    }

    /// <summary>
    /// Identifies the direction of the point depending on its position in the array.
    /// </summary>
    /// <returns>The direction.</returns>
    /// <param name="points">Points.</param>
    /// <param name="indexo">Index.</param>
    /// <param name="lastpoint">Set this to true if this path is a closed path and you're checking the last point.</param>
    public static Ferr2DT_TerrainDirection FindDirection(List<Vector2> points, List<int> indexes, int indexo, bool closed, bool lastpointspecial = false, List<Ferr2DT_TerrainDirection> knownabnormaldirections = null)
    {
        // Same rules as the overload above, but indexo and indexn are positions in indexes that
        // are mapped to points, and a known direction is looked up by the position indexo.
        if (indexes.Count <= 0)
            return Ferr2DT_TerrainDirection.Top;

        int indexn = indexo + 1;
        if (indexo < 0)
        {
            if (lastpointspecial)
            {
                indexo = indexes.Count - 2;
                indexn = 0;
            }
            else
            {
                indexo = 0;
                indexn = 1;
            }
        }

        if (knownabnormaldirections != null)
            if (knownabnormaldirections.Count >= indexes.Count)
                if (knownabnormaldirections[indexo] != Ferr2DT_TerrainDirection.None)
                    return knownabnormaldirections[indexo];

        Vector2 normal = points[indexes[indexn > indexes.Count - 1 ? (lastpointspecial ? indexes.Count - 1 : indexo - 1) : indexn]] - points[indexes[indexo]];
        normal = new Vector2(-normal.y, normal.x);

        if (Mathf.Abs(normal.x) > Mathf.Abs(normal.y))
        {
            return normal.x < 0 ? (closed ? Ferr2DT_TerrainDirection.Right : Ferr2DT_TerrainDirection.Left) : (closed ? Ferr2DT_TerrainDirection.Left : Ferr2DT_TerrainDirection.Right);
        }
        else
        {
            return normal.y < 0 ? (closed ? Ferr2DT_TerrainDirection.Top : Ferr2DT_TerrainDirection.Bottom) : (closed ? Ferr2DT_TerrainDirection.Bottom : Ferr2DT_TerrainDirection.Top);
        }
    }

    /// <summary>
    /// Identifies whether or not this index is a path distinct break or not.
    /// </summary>
    /// <returns><c>true</c>, if path neighborhood was broken, <c>false</c> otherwise.</returns>
    /// <param name="points">Points.</param>
    /// <param name="index">Index.</param>
    public static bool IsPathNeighborhoodBroken(List<Vector2> points, int index, List<Ferr2DT_TerrainDirection> knownabnormaldirections = null)
    {
        // The first and last points have only one segment each, so they never start a new run.
        if (index == 0 || index == points.Count - 1)
            return false;

        // A known-direction list shorter than points is swapped for Ferr2DT_PathTerrain.FAUXLIST
        // before it is indexed.
        if (knownabnormaldirections != null && knownabnormaldirections.Count < points.Count)
            knownabnormaldirections = Ferr2DT_PathTerrain.FAUXLIST;

        Ferr2DT_TerrainDirection dir1;
        // A None entry, or no list at all, falls back to the direction worked out from the segment
        // geometry; the same holds for dir2 below.
        if (knownabnormaldirections == null || knownabnormaldirections[index - 1] == Ferr2DT_TerrainDirection.None)
            dir1 = FindDirection(points[index], points[index - 1]);
        else
            dir1 = knownabnormaldirections[index - 1];

        Ferr2DT_TerrainDirection dir2;
        if (knownabnormaldirections == null || knownabnormaldirections[index] == Ferr2DT_TerrainDirection.None)
            dir2 = FindDirection(points[index + 1], points[index]);
        else
            dir2 = knownabnormaldirections[index];

        // A break is any change of facing between the incoming segment and the outgoing one.
        // Example: (0,0),(1,0),(1,1) at index 1 gives Top then Left, so it is a break.
        return dir1 != dir2;
    }

    /// <summary>
    /// Generates the broken path.
    /// </summary>
    /// <returns>The broken path.</returns>
    /// <param name="points">Points.</param>
    /// <param name="fdirections">Fdirections.</param>
    public static List<List<int>> GenerateBrokenPath(List<Vector2> points, out List<Ferr2DT_TerrainDirection> fdirections, List<Ferr2DT_TerrainDirection> knownabnormaldirections = null, bool toleft = false, bool lastpointspecial = false)
    {
        // list of each path
        // count is the number of individual paths
        var paths = new List<List<int>>();
        // the current path we're tracing
        var path = new List<int>();
        // the directions
        var directions = new List<Ferr2DT_TerrainDirection>();

        // i, the last index moved this path, the index we're checking
        int lastj = 0;
        for (int i = 0; i < points.Count; i++)
        {
            // Every index goes into the current run, and at a break the same index also starts the
            // next run, so adjacent runs share one point.
            path.Add(i);

            if (IsPathNeighborhoodBroken(points, i, knownabnormaldirections))
            {
                // start a new path
                paths.Add(path);
                // A run's direction comes from its first segment, which starts at lastj, with
                // toleft passed as FindDirection's closed flag.
                directions.Add(FindDirection(points, lastj, toleft, lastpointspecial, knownabnormaldirections));

                path = new List<int>();
                path.Add(i);
                lastj = i;
            }
        }
        // add the last one
        paths.Add(path);
        // The final run is stored after the loop, so the result always has at least one run and as
        // many directions as runs. Example: (0,0),(1,0),(1,1) yields [0,1] facing Top and [1,2]
        // facing Left.
        directions.Add(FindDirection(points, lastj, toleft, lastpointspecial, knownabnormaldirections));

        fdirections = directions;
        return paths;
    }

    /// <summary>
    /// Inserts interpolated points between the points of a path.
    /// </summary>
    /// <returns>The interpolated path.</returns>
    /// <param name="points">Points.</param>
    /// <param name="interpDist">The distance between inserted points.</param>
    /// <param name="closed">Is this a closed path?</param>
    public static List<Vector2> InterpolatePath(List<Vector2> points, float interpDist, bool closed)
    {
        var newpath = new List<Vector2>(points);
        // inserted tracks where the current original point sits in newpath, so new points go right
        // after it and stay in order.
        int inserted = 0;

        int segments;
        // Closed paths add a segment from the last point back to the first, whose points land
        // after the last original point. An open path of one point has no segment and comes back
        // unchanged.
        if (closed)
            segments = points.Count;
        else
            segments = points.Count - 1;

        for (int i = 0; i < segments; i++)
        {
            int inext;
            if (i == segments - 1)
                inext = closed ? 0 : points.Count - 1;
            else
                inext = i + 1;

            // how many points fit in this segment
            int divisions = (int)(Vector2.Distance(points[i], points[inext]) / interpDist);
            // divisions is the truncated number of interpDist steps in the segment, and t spaces
            // the new points evenly strictly between its ends. Example: length 3 and interpDist 1
            // give points at t 0.25, 0.5 and 0.75, and a segment shorter than interpDist gets
            // none.
            for (int d = 0; d < divisions; d++)
            {
                float t = (float)(d + 1) / (divisions + 1);
                newpath.Insert(inserted + 1, InterpolatePositionTNB(points, i, t, closed, 0, 0));
                inserted++;
            }
            // Steps past the next original point once this segment's inserts are done.
            inserted++;
        }
        return newpath;
    }

    /// <summary>
    /// Inserts interpolated points and their extra float data between the points of a path.
    /// </summary>
    /// <param name="points">Points.</param>
    /// <param name="floats">Floats.</param>
    /// <param name="interpDist">The distance between inserted points.</param>
    /// <param name="closed">Is this a closed path?</param>
    public static void InterpolatePath(List<Vector2> points, List<float> floats, float interpDist, bool closed, out List<Vector2> outpoints, out List<float> outfloats)
    {
        var newpath = new List<Vector2>(points);
        // floats is read with the same indices as points, so it needs at least as many entries;
        // each new value uses the same t and goes to the same position as its point.
        var newfloats = new List<float>(floats);
        int inserted = 0;

        int segments;
        if (closed)
            segments = points.Count;
        else
            segments = points.Count - 1;

        for (int i = 0; i < segments; i++)
        {
            int inext;
            if (i == segments - 1)
                inext = closed ? 0 : points.Count - 1;
            else
                inext = i + 1;

            // how many points fit in this segment
            int divisions = (int)(Vector2.Distance(points[i], points[inext]) / interpDist);
            for (int d = 0; d < divisions; d++)
            {
                float t = (float)(d + 1) / (divisions + 1);
                Vector2 pos = InterpolatePositionTNB(points, i, t, closed, 0, 0);
                float value = InterpolateFloatTNB(floats, i, t, closed, 0, 0);
                newpath.Insert(inserted + 1, pos);
                newfloats.Insert(inserted + 1, value);
                inserted++;
            }
            inserted++;
        }
        outpoints = newpath;
        outfloats = newfloats;
    }

    /// <summary>
    /// Rejoins the broken path.
    /// </summary>
    /// <returns><c>true</c>, if broken path was rejoined, <c>false</c> otherwise.</returns>
    /// <param name="points">Points.</param>
    /// <param name="paths">Paths.</param>
    /// <param name="directions">Directions.</param>
    public static bool RejoinBrokenPath(List<Vector2> points, ref List<List<int>> paths, ref List<Ferr2DT_TerrainDirection> directions, bool toleft, bool fey)
    {
        // get first point
        var first = paths[0][0];
        // The first and last runs each need at least two indices, since the second entry of the
        // first run and the next-to-last entry of the last run are read.
        var p_c = points[first];
        var p_n = points[paths[0][1]];

        var last = paths[paths.Count-1][paths[paths.Count - 1].Count-1];
        var p_l = points[last];
        var p_ln = points[paths[paths.Count - 1][paths[paths.Count - 1].Count - 2]];


        // Without toleft the first index is added to the end of the first run and nothing else
        // changes.
        if (!toleft)
        {            
            paths[0].Add(first);
            return true;
        }

        // Each call takes its segment reversed, which flips every result the same way, so the
        // tests still show whether facing changes at the last point (dirl) and at the first point
        // (dirn) around the closing segment.
        var dirl = FindDirection(p_ln, p_l) != FindDirection(p_l, p_c);
        var dirn = FindDirection(p_l, p_c) != FindDirection(p_c, p_n);

        // Facing changes at both ends: the closing segment becomes its own run [last, first], and
        // its direction is swapped to the opposite side when fey is set.
        if (dirl && dirn)
        {
            var p = new List<int>();
            p.Add(last);
            p.Add(first);
            
            paths.Add(p);
            var direction = FindDirection(p_c, p_l);
            if (fey && direction == Ferr2DT_TerrainDirection.Top) direction = Ferr2DT_TerrainDirection.Bottom;
            else if (fey && direction == Ferr2DT_TerrainDirection.Bottom) direction = Ferr2DT_TerrainDirection.Top;
            else if (fey && direction == Ferr2DT_TerrainDirection.Right) direction = Ferr2DT_TerrainDirection.Left;
            else if (fey && direction == Ferr2DT_TerrainDirection.Left) direction = Ferr2DT_TerrainDirection.Right;
            directions.Add(direction);
                
        }
        else if (dirl && !dirn)
        {
            // Only the last point is a corner, so the closing segment joins the first run by
            // putting last in front of it.
            paths[0].Insert(0, last);
        }
        else if (!dirl && dirn)
        {
            // Only the first point is a corner, so the closing segment joins the last run.
            paths[paths.Count - 1].Add(first);
        }
        else
        {
            // Neither end is a corner: the last run is moved in front of the first, and its
            // direction entry is dropped, leaving one fewer run.
            paths[0].InsertRange(0, paths[paths.Count - 1]);
            paths.RemoveAt(paths.Count - 1);
            directions.RemoveAt(directions.Count - 1);
        }
        return true;
    }

    /// <summary>
    /// Extracts a path from a list of points and indexes.
    /// </summary>
    /// <returns>The extracted path.</returns>
    /// <param name="points">Points.</param>
    /// <param name="indexes">Indexes.</param>
    public static List<Vector2> ExtractPath(List<Vector2> points, List<int> indexes)
    {
        // Points are copied in the order of indexes, so a repeated index gives a repeated point.
        var newpath = new List<Vector2>(indexes.Count);
        for (int i = 0; i < indexes.Count; i++)
        {
            newpath.Add(points[indexes[i]]);
        }
        return newpath;
    }

    /// <summary>
    /// Extracts a path and its extra float data from a list of points/floats and indexes.
    /// </summary>
    /// <returns>The extracted path.</returns>
    /// <param name="points">Points.</param>
    /// <param name="floats">Floats.</param>
    /// <param name="indexes">Indexes.</param>
    public static void ExtractPath(List<Vector2> points ,List<float> floats, List<int> indexes, out List<Vector2> outpoints, out List<float> outfloats)
    {
        outpoints = new List<Vector2>(indexes.Count);
        outfloats = new List<float>();
        for (int i = 0; i < indexes.Count; i++)
        {
            outpoints.Add(points[indexes[i]]);
            // Indices past the end of floats get 1.0 instead of failing, so floats may be shorter
            // than points.
            if (indexes[i] >= floats.Count)
                outfloats.Add(1.0f);
            else
                outfloats.Add(floats[indexes[i]]);
        }
    }

    /// <summary>
    /// Closests the point on a line.
    /// </summary>
    /// <returns>The point on line.</returns>
    /// <param name="linestart">Linestart.</param>
    /// <param name="lineend">Lineend.</param>
    /// <param name="point">Point.</param>
    public static Vector2 ClosestPointOnLine(Vector2 linestart, Vector2 lineend, Vector2 point, bool clamp)
    {
        Vector2 linePoint = point - linestart;
        Vector2 lineDirN = lineend - linestart;

        float sqrLength = lineDirN.x * lineDirN.x + lineDirN.y * lineDirN.y;

        float dotProduct = linePoint.x * lineDirN.x + linePoint.y * lineDirN.y;
        // t is the projection of point onto the line as a fraction of its length, 0 at linestart
        // and 1 at lineend.
        float t = dotProduct / sqrLength;

        // clamped
        if (clamp)
        {
            // With clamp the result stays on the segment. Example: line (0,0)-(2,0) and point
            // (3,1) give t 1.5, clamped to 1, returning (2,0); without clamp the result is (3,0).
            if (t < 0)
                t = 0;
            else if (t > 1)
                t = 1;
        }

        Vector2 ret = linestart + lineDirN * t;
        return ret;
    }

    /// <summary>
    /// Creates the encapsulating rect.
    /// </summary>
    /// <returns>The encapsulating rect.</returns>
    /// <param name="pos">Position.</param>
    public static Rect CreateEncapsulatingRect(List<Vector2> pos)
    {
        // Null or empty input gives an all-zero rect.
        if (pos == null || pos.Count <= 0)
        {
            return new Rect(0, 0, 0, 0);
        }

        float xMin = float.MaxValue;
        float xMax = float.MinValue;
        float yMax = float.MinValue;
        float yMin = float.MaxValue;

        for (int i = 0; i < pos.Count; i++)
        {
            if (pos[i].x > xMax)
                xMax = pos[i].x;
            if (pos[i].x < xMin)
                xMin = pos[i].x;
            if (pos[i].y < yMin)
                yMin = pos[i].y;
            if (pos[i].y > yMax)
                yMax = pos[i].y;
        }

        // The rect's y is the top edge (yMax) and its height is yMin-yMax, which is zero or
        // negative. Example: (0,0) and (2,3) give x 0, y 3, width 2 and height -3.
        return new Rect(xMin, yMax, xMax - xMin, yMin - yMax);
    }
    
    /// <summary>
    /// Compute the where do two lines intersect.
    /// </summary>
    /// <returns>The point of intersection.</returns>
    /// <param name="l1p1">First line point 1</param>
    /// <param name="l1p2">First line point 2</param>
    /// <param name="l2p1">Second line point 1</param>
    /// <param name="l2p2">Second line point 2</param>
	public static Vector2 GetLineLineIntersection(Vector2 l1p1, Vector2 l1p2, Vector2 l2p1, Vector2 l2p2)
	{
		// Each line is written as A*x + B*y = C from its two points and then solved with Cramer's
		// rule, so the lines are treated as infinite, not as segments.
		float A1 = l1p2.y - l1p1.y;
		float B1 = l1p1.x - l1p2.x;
		float C1 = A1 * l1p1.x + B1 * l1p1.y;
		
		float A2 = l2p2.y - l2p1.y;
		float B2 = l2p1.x - l2p2.x;
		float C2 = A2 * l2p1.x + B2 * l2p1.y;
		
		float denominator = A1 * B2 - A2 * B1;
		
		// A zero determinant means the lines are parallel or coincident, and the zero vector is
		// returned.
		if(denominator == 0)
		{
			//lines are parallel
			return Vector3.zero;
		}
		
		// Example: (0,0)-(1,1) and (0,1)-(2,1) give A1 1, B1 -1, C1 0, A2 0, B2 -2, C2 -2, a
		// determinant of -2, and the point (1,1).
		Vector2 intersectPoint = new Vector2((B2 * C1 - B1 * C2) / denominator, (A1 * C2 - A2 * C1) / denominator);		
		
		return intersectPoint;
	}
    
    /// <summary>
    /// Check for intersection between two lines (euclidian, 2-space, not segments).
    /// </summary>
    /// <returns>True if the two lines intersect (within the segments), false otherwise.</returns>
    /// <param name="l1p1">L1p1.</param>
    /// <param name="l1p2">L1p2.</param>
    /// <param name="l2p1">L2p1.</param>
    /// <param name="l2p2">L2p2.</param>
	public static bool IntersectsEuclidian(Vector2 l1p1, Vector2 l1p2, Vector2 l2p1, Vector2 l2p2)
	{
		Vector2 i = l1p2 - l1p1;
		Vector2 j = l2p1 - l2p2;
		Vector2 f = l1p1 - l2p1;
		
		// Where the lines cross, a/b is the parameter along the first segment and c/b the
		// parameter along the second; b is zero for parallel lines.
		float a = j.y * f.x - j.x * f.y;
		float b = i.y * j.x - i.x * j.y;
		float c = i.x * f.y - i.y * f.x;
		
		float o = b;
		
		bool hit = true;
		
		if(b == 0 || o == 0)
		{
			return false;
		}
		
		// Instead of dividing, the sign of b picks which bounds apply, so this tests a/b within
		// 0..1 with the endpoints counted as hits.
		if(b > 0)
		{
			if(a < 0 || a > b) hit = false;
		}
		else
		{
			if(a > 0 || a < b) hit = false;
		}
		
		// The second parameter gets the same inclusive check. Example: (0,0)-(2,0) and
		// (1,-1)-(1,1) give a 2, b 4 and c 2, so both parameters are 0.5 and the result is true.
		if(hit && o > 0)
		{
			if(c < 0 || c > o) hit = false;
		}
		else
		{
			if(c > 0 || c < o) hit = false;
		}
		
		return hit;
	}

    /// <summary>
    /// Check for intersection between two lines (segments).
    /// </summary>
    /// <returns>True if the two lines intersect (within the segments), false otherwise.</returns>
    /// <param name="l1p1">First line point 1.</param>
    /// <param name="l1p2">First line point 2.</param>
    /// <param name="l2p1">Second line point 1.</param>
    /// <param name="l2p2">Second line point 2.</param>
    public static bool IntersectsSegmentAlt(Vector2 l1p1, Vector2 l1p2, Vector2 l2p1, Vector2 l2p2)
	{
		// Builds the same a, b and c as IntersectsEuclidian, so a/b and c/b are again the
		// parameters along each segment.
		Vector2 i = l1p2 - l1p1;
		Vector2 j = l2p1 - l2p2;
		Vector2 f = l1p1 - l2p1;
		
		float a = j.y * f.x - j.x * f.y;
		float b = i.y * j.x - i.x * j.y;
		float c = i.x * f.y - i.y * f.x;
		
		float o = b;
		
		bool hit = true;
		
		if(b == 0 || o == 0)
		{
			return false;
		}
		
		// The bounds here are strict, so segments that only touch at an endpoint return false: a
		// equal to 0 or c equal to b is a hit in IntersectsEuclidian but not here.
		if(b >= 0)
		{
			if(a <= 0 || a >= b) hit = false;
		}
		else
		{
			if(a >= 0 || a <= b) hit = false;
		}
		
		if(hit && o >= 0)
		{
			if(c <= 0 || c >= o) hit = false;
		}
		else
		{
			if(c >= 0 || c <= o) hit = false;
		}
		
		return hit;
	}

}
