using UnityEngine;

/// <summary>
/// The underwater shark: scores eaten fish with a blood effect, is knocked back by mine blasts, and
/// is held above the ground while GroundDetection reports contact.
/// </summary>
public class SharkController : MonoBehaviour {

	public ParticleSystem _bloodEffect;
	public int _fishScore = 10;
	public float _pushBack = 5f;

	private bool _onGround;
	private float _groundHeight;

	public void KillFishEffect(GameObject fish)
	{
		// ScoreCount hides the fish's mesh, so it is never scored twice.
		GameManagerUW._gameMgrUW.ScoreCount(_fishScore, fish);
		_bloodEffect.transform.position = fish.transform.position;
		_bloodEffect.Play();
	}

	public void StopKillFish()
	{
		_bloodEffect.Stop();
	}

	public void PushEffect()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.position - transform.forward * _pushBack, "time", .5f, "easetype", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Called on every physics step of contact: the height at first contact is the floor.
	/// </summary>
	public void GroundCollision()
	{
		if (!_onGround)
		{
			_onGround = true;
			_groundHeight = transform.position.y;
		}
		if (transform.position.y < _groundHeight)
		{
			transform.position = new Vector3(transform.position.x, _groundHeight, transform.position.z);
		}
	}

	public void GroundCollisonExit()
	{
		_onGround = false;
	}
}
