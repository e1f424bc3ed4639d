using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Same follow as SmoothFollow, but with a fixed target set in the inspector.
    /// </summary>
    public class SmoothFollowInterior : MonoBehaviour
    {
        
        // The target we are following
        [SerializeField] private Transform target;
        [SerializeField] private Transform LookTarget;
        // The distance in the x-z plane to the target
        [SerializeField] private float distance = 10.0f;
        // the height we want the camera to be above the target
        [SerializeField] private float height = 5.0f;
        [SerializeField] private float rotationDamping;
        [SerializeField] private float heightDamping;


        void Start() { }

        void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target) return;

            // Resets height to target plus 0.35 each frame, so the Lerp below starts from there
            // and not from last frame.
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
            // Camera sits distance units behind the target along the damped yaw; y is then
            // replaced by the damped height.
            transform.position -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
            
            // Always look at the look target
            transform.LookAt(LookTarget);
        }
    }
}
