using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Camera follow for the farm scene; the target is chosen from the saved ant.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {
        
        // The target we are following
        [SerializeField] private Transform[] Targets;
        [SerializeField] private Transform[] LookTargets;
        private Transform target;
        private Transform LookTarget;
        // The distance in the x-z plane to the target
        [SerializeField] private float distance = 10.0f;
        // the height we want the camera to be above the target
        [SerializeField] private float height = 5.0f;
        [SerializeField] private float rotationDamping;
        [SerializeField] private float heightDamping;

        /// <summary>
        /// Defaults CurrentAnt the same way GameManager does, so either Awake can run first and
        /// both read the same ID.
        /// </summary>
        void Awake()
        {
            if (!PlayerPrefs.HasKey("CurrentAnt"))
            {
                PlayerPrefs.SetInt("CurrentAnt", 1);
            }
            int Id = PlayerPrefs.GetInt("CurrentAnt");
            // 1-based ID; Targets and LookTargets must be ordered the same as GameManager.Ants.
            target = Targets[Id - 1];
            LookTarget = LookTargets[Id - 1];
            

        }

        void Start() { }

        void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target) return;

            // Snaps the camera to just above the target before its height is read below, so the
            // height damping starts from that point rather than from the previous frame.
            transform.position = new Vector3(transform.position.x, target.transform.position.y + 0.35f, transform.position.z);
            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;

            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;
            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

            // Damp the height
            
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
            

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
            
            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Sets the camera back by distance along the damped heading; at a heading of 0 and
            // distance 10 it ends up 10 units down world -z from the target.
            transform.position -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
            
            // Always look at the look target
            transform.LookAt(LookTarget);
        }
    }
}
