/*
 * Shuttles the object between its start position and mt_endPoint at mf_carSpeed, turning each
 * frame to face the current goal at its own height.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarDriving : MonoBehaviour {
	public Transform mt_endPoint;
	private Vector3 mv_startPoint;
	private bool mb_moveBack;
    public float mf_carSpeed;
	private float _startDist;
	// Use this for initialization
	void Start () {
		mv_startPoint = transform.position;
		mb_moveBack = false;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 _endPos = mt_endPoint.position;
		_startDist = Vector3.Distance (mv_startPoint,_endPos);
		CarDrive ();
	}	

	public void CarDrive(){
		// Within 0.3 units of the end, this branch is skipped and mb_moveBack latches the return
		// leg.
		if(Vector3.Distance(transform.position,mt_endPoint.position)>0.3f && mb_moveBack == false){
			Vector3 targetDir = mt_endPoint.position;
			targetDir.y = transform.position.y;
			transform.LookAt (targetDir );
			transform.Translate (Vector3.forward * Time.deltaTime * mf_carSpeed);
		}
		else{
			mb_moveBack = true;
			// Update recomputes _startDist every frame. The car heads back until its distance from
			// the end reaches that value, then the flag clears and the next frame heads out again.
			if(Vector3.Distance(transform.position,mt_endPoint.position)< _startDist){
				Vector3 targetDir = mv_startPoint;
				targetDir.y = transform.position.y;
				transform.LookAt (targetDir );
				transform.Translate (Vector3.forward * Time.deltaTime * mf_carSpeed);
			}
			else{
				mb_moveBack = false;
			}
		}
	}
}
