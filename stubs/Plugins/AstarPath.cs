// Stand-in for the A* Pathfinding Project (AstarPath, Pathfinding.MineBotAI, SimpleSmoothModifier, GraphUpdateObject): no graph; a bot walks straight to its target.
using UnityEngine;
using Pathfinding;

///<summary>the scene's pathfinder; there is no graph here to scan or update</summary>
public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    void Awake() { active = this; }

    public void Scan() { }

    public void UpdateGraphs(GraphUpdateObject ob) { }

    public void UpdateGraphs(GraphUpdateObject ob, float t) { }
}

namespace Pathfinding
{
    ///<summary>a change of the graph inside bounds</summary>
    public class GraphUpdateObject
    {
        public Bounds bounds;

        public GraphUpdateObject(Bounds b) { bounds = b; }
    }

    ///<summary>walks its object to the point searched, `speed` units a second, while it can move</summary>
    public class MineBotAI : MonoBehaviour
    {
        public bool canMove = true;
        public float speed = 3f;

        Vector3 mTarget;
        bool mHasTarget;

        public void SearchPath(Vector3 target)
        {
            mTarget = target;
            mHasTarget = true;
        }

        public void StopMove()
        {
            canMove = false;
            mHasTarget = false;
        }

        void Update()
        {
            if (!canMove || !mHasTarget) return;
            transform.position = Vector3.MoveTowards(transform.position, mTarget, speed * Time.deltaTime);
            if (transform.position == mTarget) mHasTarget = false;
        }
    }

    ///<summary>smooths the path found; a straight walk has nothing to smooth</summary>
    public class SimpleSmoothModifier : MonoBehaviour
    {
        public float strength = 0.5f;
    }
}
