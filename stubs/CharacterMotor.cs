// Stand-in for the CharacterMotor script of Unity's standard assets: its movement settings, and a
// walk forward (along z) at maxForwardSpeed while W is held.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public class CharacterMotorMovement
	{
		public float maxForwardSpeed = 10;
	}

	public CharacterMotorMovement movement = new CharacterMotorMovement();

	void Update()
	{
		if(Input.GetKey(KeyCode.W))
			transform.position += new Vector3(0, 0, movement.maxForwardSpeed * Time.deltaTime);
	}
}
