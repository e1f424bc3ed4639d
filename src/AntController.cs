/*
 * Drives the player ant each frame from the arrow keys or the cross-platform joystick axes. It
 * also turns collisions into death or pickups and loads the result scenes after a delay. Update
 * reads input and calls the move methods, which walk the Ant object toward FrontPoint or BackPoint
 * and turn it. The Up and Down buttons toggle flight by switching Rigidbody gravity and lifting
 * this object. Pickups raise the DoneTarget count in PlayerPrefs; when it equals LevelTarget, the
 * theme's level counter advances and the LevelComplete scene loads. Ground and air checks read
 * this object's localPosition, while walking and turning act on Ant.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class AntController : MonoBehaviour
{
	private Vector3 MoveDir;

	private bool MovingForward;

	private bool MovingBackward;

	/// <summary>
	/// MovingUp and MovingDown change only through the public Up, UpStop, Down and DownStop
	/// methods.
	/// </summary>
	private bool MovingUp;

	private bool MovingDown;

	public GameObject Ant;

	/// <summary>
	/// FrontPoint and BackPoint are the targets Vector3.MoveTowards walks Ant toward, using their
	/// current world positions.
	/// </summary>
	public Transform FrontPoint;

	public Transform BackPoint;

	/// <summary>
	/// Units per second for forward and backward walking, scaled by Time.deltaTime.
	/// </summary>
	private float speed = 1f;

	/// <summary>
	/// Set on enemy contact and never cleared in this class; it keeps StopMoving from replacing the
	/// death state with Idle.
	/// </summary>
	private bool isDead;

	public ParticleSystem Effect;

	public GameObject InGameCanvas;

	private void Start()
	{
		// Keeps the pickup effect off until the first pickup plays it.
		this.Effect.Stop();
	}

	private void FixedUpdate()
	{
	}

	private void Update()
	{
		// Vertical input uses a threshold of ±0.1 and horizontal uses ±0.2, so a slight sideways
		// joystick drift does not turn the ant.
		if (Input.GetKey(KeyCode.UpArrow) || CrossPlatformInputManager.GetAxis("Vertical") > 0.1f)
		{
			// MoveForward checks MovingForward before the flag is set, so on the first frame of a
			// press it does nothing and movement starts the next frame.
			this.MoveForward();
			this.MovingForward = true;
		}
		else
		{
			this.MovingForward = false;
		}
		if (Input.GetKey(KeyCode.DownArrow) || CrossPlatformInputManager.GetAxis("Vertical") < -0.1f)
		{
			this.MoveBackward();
			this.MovingBackward = true;
		}
		else
		{
			this.MovingBackward = false;
		}
		if (Input.GetKey(KeyCode.LeftArrow) || CrossPlatformInputManager.GetAxis("Horizontal") < -0.2f)
		{
			this.MoveLeft();
		}
		if (Input.GetKey(KeyCode.RightArrow) || CrossPlatformInputManager.GetAxis("Horizontal") > 0.2f)
		{
			this.MoveRight();
		}
		// Idle is forced only when both axes are exactly zero and the ant is not dead.
		if (CrossPlatformInputManager.GetAxis("Vertical") == 0f && CrossPlatformInputManager.GetAxis("Horizontal") == 0f && !this.isDead)
		{
			this.StopMoving();
		}
		// While Up is held and localPosition.y is at most 3, gravity is turned off and the ant
		// rises 0.006 per frame. At 60 fps that is 0.36 units per second. Above 3 it stops rising
		// but gravity stays off, so it hovers.
		if (this.MovingUp && base.transform.localPosition.y <= 3f)
		{
			if (base.GetComponent<Rigidbody>().useGravity)
			{
				base.GetComponent<Rigidbody>().useGravity = false;
			}
			base.GetComponent<Animator>().Play("Idle");
			base.transform.localPosition += new Vector3(0f, 0.006f, 0f);
		}
		// Gravity is restored once, and the local rotation, yaw included, is reset to zero;
		// physics then brings the ant down.
		if (this.MovingDown && !base.GetComponent<Rigidbody>().useGravity)
		{
			base.GetComponent<Rigidbody>().useGravity = true;
			base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
	}

	private void MoveForward()
	{
		if (this.MovingForward)
		{
			// At a height of 0.45 or less the ant counts as on the ground and plays Walk; above
			// it, for example while flying, it plays Idle.
			if (base.transform.localPosition.y <= 0.45f)
			{
				this.Ant.GetComponent<Animator>().Play("Walk");
			}
			else
			{
				this.Ant.GetComponent<Animator>().Play("Idle");
			}
			float t = this.speed * Time.deltaTime;
			// MoveTowards never overshoots, so if Ant reaches FrontPoint it stops there.
			this.Ant.transform.position = Vector3.MoveTowards(this.Ant.transform.position, this.FrontPoint.position, t);
		}
	}

	private void MoveBackward()
	{
		if (this.MovingBackward)
		{
			if (base.transform.localPosition.y <= 0.45f)
			{
				this.Ant.GetComponent<Animator>().Play("Walk");
			}
			else
			{
				this.Ant.GetComponent<Animator>().Play("Idle");
			}
			float t = this.speed * Time.deltaTime;
			this.Ant.transform.position = Vector3.MoveTowards(this.Ant.transform.position, this.BackPoint.position, t);
		}
	}

	private void MoveLeft()
	{
		if (base.transform.localPosition.y <= 0.45f)
		{
			this.Ant.GetComponent<Animator>().Play("Walk");
		}
		else
		{
			this.Ant.GetComponent<Animator>().Play("Idle");
		}
		// Turns 0.4 degrees per frame, so the turn rate depends on frame rate.
		this.Ant.transform.Rotate(0f, -0.4f, 0f);
	}

	private void MoveRight()
	{
		if (base.transform.localPosition.y <= 0.45f)
		{
			this.Ant.GetComponent<Animator>().Play("Walk");
		}
		else
		{
			this.Ant.GetComponent<Animator>().Play("Idle");
		}
		this.Ant.transform.Rotate(0f, 0.4f, 0f);
	}

	private void StopMoving()
	{
		if (!this.isDead)
		{
			this.Ant.GetComponent<Animator>().Play("Idle");
		}
	}

	public void ResetAnt()
	{
		this.Ant.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
	}

	private void OnCollisionEnter(Collision Col)
	{
		Debug.Log("name=" + Col.collider.tag);
		// The tag checks are separate ifs. Invoke calls methods by name, so renaming LevelFail,
		// SendEffectBack or the LevelComplete methods stops them running without a compile error.
		if (Col.collider.tag == "enemy")
		{
			this.isDead = true;
			this.InGameCanvas.SetActive(false);
			base.GetComponent<Animator>().Play("Dead");
			base.Invoke("LevelFail", 1.5f);
		}
		// Theme 1 counts fruit and reports to GameManager. Theme 2 counts sweets and reports to
		// GameManagerInterior. Any other theme or tag adds nothing.
		if (PlayerPrefs.GetInt("CurrentTheme") == 1 && Col.collider.tag == "fruit")
		{
			this.Effect.transform.position = this.Ant.transform.position;
			this.Effect.Play();
			base.Invoke("SendEffectBack", 1.5f);
			UnityEngine.Object.Destroy(Col.gameObject);
			PlayerPrefs.SetInt("DoneTarget", PlayerPrefs.GetInt("DoneTarget") + 1);
			GameManager.Instance.DisplayLevelTarget();
			// Completion fires only on the pickup that makes DoneTarget equal LevelTarget; with a
			// target of 5, that is the fifth pickup.
			if (PlayerPrefs.GetInt("DoneTarget") == PlayerPrefs.GetInt("LevelTarget"))
			{
				base.Invoke("LevelComplete1", 1f);
			}
		}
		if (PlayerPrefs.GetInt("CurrentTheme") == 2 && Col.collider.tag == "sweet")
		{
			this.Effect.transform.position = this.Ant.transform.position;
			this.Effect.Play();
			base.Invoke("SendEffectBack", 1.5f);
			UnityEngine.Object.Destroy(Col.gameObject);
			PlayerPrefs.SetInt("DoneTarget", PlayerPrefs.GetInt("DoneTarget") + 1);
			GameManagerInterior.Instance.DisplayLevelTarget();
			if (PlayerPrefs.GetInt("DoneTarget") == PlayerPrefs.GetInt("LevelTarget"))
			{
				base.Invoke("LevelComplete2", 1f);
			}
		}
		if (Col.collider.tag == "object")
		{
			// Bumping an object adds 0.4 degrees of yaw and zeroes pitch and roll.
			base.transform.localRotation = Quaternion.Euler(0f, base.transform.localRotation.eulerAngles.y + 0.4f, 0f);
		}
	}

	private void SendEffectBack()
	{
		this.Effect.Stop();
		// After stopping, the effect is parked at the world origin until the next pickup moves it.
		this.Effect.transform.position = new Vector3(0f, 0f, 0f);
	}

	private void LevelComplete1()
	{
		// A counter above 20 is reset to 5 before the increment. So 20 becomes 21, then 21 becomes
		// 6, and levels loop from 6 to 21.
		if (PlayerPrefs.GetInt("CurrentLevel1") > 20)
		{
			PlayerPrefs.SetInt("CurrentLevel1", 5);
		}
		PlayerPrefs.SetInt("CurrentLevel1", PlayerPrefs.GetInt("CurrentLevel1") + 1);
		Debug.Log("Level Complete");
		SceneManager.LoadScene("LevelComplete");
	}

	private void LevelComplete2()
	{
		if (PlayerPrefs.GetInt("CurrentLevel2") > 20)
		{
			PlayerPrefs.SetInt("CurrentLevel2", 5);
		}
		PlayerPrefs.SetInt("CurrentLevel2", PlayerPrefs.GetInt("CurrentLevel2") + 1);
		Debug.Log("Level Complete");
		SceneManager.LoadScene("LevelComplete");
	}

	private void LevelFail()
	{
		SceneManager.LoadScene("LevelFail");
	}

	/// <summary>
	/// These set and clear hold flags, one pair per press and release; Update acts on them every
	/// frame.
	/// </summary>
	public void Up()
	{
		this.MovingUp = true;
	}

	public void UpStop()
	{
		this.MovingUp = false;
	}

	public void Down()
	{
		this.MovingDown = true;
	}

	public void DownStop()
	{
		this.MovingDown = false;
	}
}
