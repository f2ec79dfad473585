/*
 * Moves the attached camera each frame from held keys: W/S and A/D pan it within fixed bounds, and
 * I/O change its orthographic zoom, all scaled by frame time.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public float m_cameraSpeed = 2f;
	public float m_zoomSpeed = 5f;

	void Start () {
		Application.targetFrameRate = 60;
	}

	void Update () {
		float _deltaTime = Time.deltaTime;

		Vector3 _cameraPos = gameObject.transform.position;

		float _cameraY = _cameraPos.y;
		if (Input.GetKey(KeyCode.W))
		{
			// Clamped at 4; e.g. y 3.5, speed 2, delta 0.5 gives min(4.5, 4) = 4.
			_cameraY = Mathf.Min(_cameraY + _deltaTime * m_cameraSpeed, 4);
			gameObject.transform.position = new Vector3(_cameraPos.x, _cameraY, _cameraPos.z);
		}
		else if (Input.GetKey(KeyCode.S))
		{
			_cameraY = Mathf.Max(_cameraY - _deltaTime * m_cameraSpeed, -1);
            gameObject.transform.position = new Vector3(_cameraPos.x, _cameraY, _cameraPos.z);
		}

		if (Input.GetKey(KeyCode.A))
		{
            float _cameraX = Mathf.Max(_cameraPos.x - _deltaTime * m_cameraSpeed, -15);
            // Uses _cameraY rather than _cameraPos.y so a vertical move made earlier this frame is
            // kept.
            gameObject.transform.position = new Vector3(_cameraX, _cameraY, _cameraPos.z);
		}
		else if (Input.GetKey(KeyCode.D))
		{
            float _cameraX = Mathf.Min(_cameraPos.x + _deltaTime * m_cameraSpeed, 15);
            gameObject.transform.position = new Vector3(_cameraX, _cameraY, _cameraPos.z);
		}

		if (Input.GetKey(KeyCode.I)) {
			GetComponent<Camera>().orthographicSize = Mathf.Max(GetComponent<Camera>().orthographicSize - Time.deltaTime * m_zoomSpeed, 1);
		}else if (Input.GetKey(KeyCode.O)) {
			// Zooming out has no upper limit, unlike zoom-in's floor of 1.
			GetComponent<Camera>().orthographicSize += Time.deltaTime * m_zoomSpeed;
		}
	}
}
