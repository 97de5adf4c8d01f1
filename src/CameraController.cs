using UnityEngine;

public class CameraController : MonoBehaviour {
	public Transform target;
	public float zoomSpeed = 10.0f;
	private Vector3 lastMousePos = Vector3.zero;
	
	public Vector3[] cameraOrbitPositions;
	
	//Inertial acceleration speed of x and y axis
	public Vector3 cursorVelocity;
	//X and y axis acceleration<加速度>, determines the acceleration speed of the camera rotation
	public Vector3 cursorSpeed;
	
	//current distance between camera and target,   using when zoom
	public float targetDistance;
	//current distance between camera and target, using when rotation
	public float distance;
	//distance <距离>, min distance it can reach
	public float minDistance;
	//distance <距离> , max distance it can reach 
	public float maxDistance;
	
	
	public float _pinchDist = 0;
	//damping, from 0 to 5 is the best
	public Vector2 dampening;
	
	private Quaternion tireRotation;
	private Quaternion initialRotation;
	private Transform _transform;
	private Quaternion plateRotation;
	
	
	//是否能移动
	public bool canMove = false;
	public bool displayPlate = false;
	public bool displayTire = false;
	
	void Start()
	{
		_transform = transform;
		initialRotation = _transform.rotation;
	}
	
	void Update()
	{
		
		if (canMove) 
		{
			//pc 单击
			if (Input.touchCount == 0) 
			{
				if(Input.GetMouseButton(0))
				{
					// The mouse delta is measured from the position stored at the end of the
					// previous frame.
					Vector3 mouseDelta = Input.mousePosition - lastMousePos;
					cursorVelocity.x += mouseDelta.x * cursorSpeed.x * .2f;
					cursorVelocity.y -= mouseDelta.y * cursorSpeed.y * .2f;
				}
			}
			//移动端点击
			if (Input.touchCount == 1) 
			{
				cursorVelocity.x += Input.GetTouch(0).deltaPosition.x * cursorSpeed.x * 0.2f;
				cursorVelocity.y -= Input.GetTouch(0).deltaPosition.y * cursorSpeed.y * 0.2f;
			}
			
			//缩放
			if (Input.touchCount == 2) 
			{
				//pinch delta
				if(_pinchDist == 0)
				{
					// The first frame of a pinch only records the finger spread; zoom starts on
					// the next frame.
					_pinchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
				}else
				{
					// Fingers moving apart shrink the distance, zooming in; 100 pixels of spread
					// change it by 1 times cursorSpeed.z.
					targetDistance += (_pinchDist - Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position)) * 0.01f * cursorSpeed.z;
					_pinchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
				}
				if(targetDistance < minDistance)
				{
					targetDistance = minDistance;
				}
				else if(targetDistance > maxDistance)
				{
					targetDistance = maxDistance;
				}
			}
			else
			{
				// Resetting makes the next pinch start fresh instead of jumping from an old
				// spread.
				_pinchDist = 0;
			}
			
			//rotate left and right around world position  横向环绕
			_transform.Rotate (new Vector3 (0, cursorVelocity.x * Time.deltaTime, 0), Space.World);
			
			//up and down around local x-axis 纵向环绕
			
			if( _transform.eulerAngles.x + cursorVelocity.y * Time.deltaTime < 60)
			{
				// Pitch is applied only while it stays between 0 and 60 degrees.
				if(_transform.eulerAngles.x + cursorVelocity.y * Time.deltaTime > 0)
				{
					_transform.Rotate(
						new Vector3(cursorVelocity.y * Time.deltaTime, 0, 0)
						,Space.Self);
				}
			}
			
			targetDistance = Mathf.Clamp(targetDistance + cursorVelocity.z, minDistance, maxDistance);
			distance = Mathf.Lerp(distance, targetDistance, Time.deltaTime * zoomSpeed);
			
		}
		
		//dampent impluse回归
		
		cursorVelocity.x = Mathf.Lerp(cursorVelocity.x, 0, Time.deltaTime * dampening.x);
		cursorVelocity.y = Mathf.Lerp(cursorVelocity.y, 0, Time.deltaTime * dampening.y);
		
		// Extra distance grows from 0 when the view is along Z to 1 when it faces the world X
		// axis, following a cosine curve.
		float dot = Vector3.Dot(camera.transform.forward, Vector3.right);
		dot = Mathf.Abs(dot);
		float deltaDistance = -0.5f * (Mathf.Cos(Mathf.PI * dot) - 1);
		
		_transform.position = _transform.rotation * 
			new Vector3(0, 0, -distance  - deltaDistance) + target.position;
		
		// Z velocity holds one frame's zoom impulse and is cleared each frame.
		cursorVelocity.z = 0;
		lastMousePos = Input.mousePosition;
		
	}
}
