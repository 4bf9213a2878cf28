/*
 * Flies forward at a constant speed while turning gradually toward a random target inside a box of
 * half-size bound around the starting position. A new target is picked whenever it comes within 10
 * units.
 */
using UnityEngine;

/// <summary>
/// 群飞控制器
/// </summary>
public class UnityFlockController : MonoBehaviour {
	public float speed = 100f;
	public Vector3 offset;
	public Vector3 bound;
	//UAV初始位置
	private Vector3 initialPosition;
	//下一个移动点
	private Vector3 nextMovementPoint;
    private void Start()
    {
        initialPosition = transform.position;
        CalculateNextMovementPoint();
    }
    // Update is called once per frame
    void Update () {
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
		// A Slerp factor of deltaTime covers roughly the whole remaining turn per second, so the
		// heading eases toward the target.
		transform.rotation = Quaternion.Slerp(transform.rotation,
		                                      Quaternion.LookRotation(nextMovementPoint - transform.position), 1f * Time.deltaTime);
		if(Vector3.Distance(nextMovementPoint, transform.position) <= 10f) {
			CalculateNextMovementPoint();
		}
	}
	/// <summary>
	/// 计算无人机下一个移动点
	/// </summary>
	private void CalculateNextMovementPoint(){
		// Each axis is drawn independently, so the target can be anywhere in the box, including
		// its corners.
		var x = Random.Range(initialPosition.x - bound.x, initialPosition.x + bound.x);
        var y = Random.Range(initialPosition.y - bound.y, initialPosition.y + bound.y);
        var z = Random.Range(initialPosition.z - bound.z, initialPosition.z + bound.z);
		nextMovementPoint = new Vector3(x, y, z);
	}
}
