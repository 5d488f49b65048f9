using UnityEngine;

namespace Assets.Scripts
{
    public class NPCMovement : MonoBehaviour
    {
        public PathNodeScript mHomeNode;                // Node which the npc will start at
        public PathNodeScript mDestinationNode;         // Node which the npc will travel to when off schdule
        public PathNodeScript mCurrentNodeToTravelTo;   // Current node which the npc will be travelling to
        public float speed;
        public bool travelHome;

        void Start()
        {
            // Get the node item closest to
            if (mCurrentNodeToTravelTo == null)
            {
                // Starts above the 30-unit search radius, so any node hit replaces it.
                float dist = 1000;
                Transform tclosest = null;
                // Picks the nearest collider on the "Node" layer within 30 units.
                Collider[] hitColliders = Physics.OverlapSphere(transform.position, 30.0f, 1 << LayerMask.NameToLayer("Node"));
                foreach (Collider c in hitColliders)
                {
                    float currentDist = Vector3.Distance(transform.position, c.transform.position);
                    if (currentDist < dist)
                    {
                        dist = currentDist;
                        tclosest = c.transform;
                    }
                }
                if (tclosest != null)
                {
                    mCurrentNodeToTravelTo = tclosest.GetComponent<PathNodeScript>();
                }
            }
        }


        // Update is called once per frame
        void Update()
        {
            // Vector3 != is approximate, so the loop stops once the NPC is within a tiny distance.
            if (mCurrentNodeToTravelTo != null && this.transform.position != mCurrentNodeToTravelTo.transform.position)
            {
                // Moves a fixed fraction of the remaining gap each frame, slowing near the node.
                // With speed 2 at 60 fps that is about 3.3% per frame.
                transform.position = Vector3.Lerp(this.transform.position, mCurrentNodeToTravelTo.transform.position, (speed * Time.deltaTime));
            }
        }
    }

}
