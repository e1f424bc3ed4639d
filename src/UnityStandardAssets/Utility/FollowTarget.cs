using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {
        // The target we are following
        public Transform target;
        public Transform LookTarget;
        public Vector3 offset = new Vector3(0f, 7.5f, 0f);

        private void LateUpdate()
        {
			float wantedAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + 8f;
			
			float currentAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;
			
			// Damp the rotation around the y-axis
            currentAngle = Mathf.LerpAngle(currentAngle, wantedAngle, 1 * Time.deltaTime);
			
			// Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, 1 * Time.deltaTime);
	
		    // Convert the angle into a rotation
			Quaternion currentRotation = Quaternion.Euler (0, currentAngle, 0);

		    // Set the position of the camera on the x-z plane to:
		    // distance meters behind the target
			transform.position = target.position;
			// Places the camera 8 units behind the target along the damped yaw, not the target's
			// current yaw.
			transform.position -= currentRotation * Vector3.forward * 8f;

		    // Set the height of the camera
			transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

		    // Always look at the target
		    transform.LookAt(LookTarget);
        }
    }
}
