using UnityEngine;

[AddComponentMenu ("Camera-Control/Smooth Follow")]
public class CameraSmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 20.0f;
	public float height = 17.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
 
    /// <summary>
    /// LateUpdate runs after the target has moved this frame, avoiding camera jitter.
    /// </summary>
    public  void LateUpdate ()
	{
        if(!target)
		return;
        
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        
        float currentRotationAngle = transform.eulerAngles.y ;
        float currentHeight = transform.position.y;
        
        // Damped angle and height are computed, but the second position set below overrides them
        // with a fixed offset: height above and distance behind along world Z.
        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);
        
        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        
        Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		transform.position= new Vector3(target.position.x,target.position.y+height,target.position.z - distance);
		// Looks 10 units ahead of the target along world Z, not along the target's own heading.
		transform.LookAt(new Vector3(target.position.x,target.position.y,target.position.z+10));
	}
}
