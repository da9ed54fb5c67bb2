using UnityEngine;

namespace MyStalker
{
	/// <summary>
	/// Zooms the talk screen's camera: ZoomInDefault narrows its orthographic size to the default
	/// zoom size and ZoomOut widens it back to the size it had on Awake, each over ZOOM_TIME.
	/// isZooming stays true meanwhile (TalkScreenController ignores taps then).
	/// </summary>
	[RequireComponent(typeof(Camera))]
	public class ZoomCamera : MonoBehaviour
	{
		private const float ZOOM_TIME = 0.5f;
		private const float DEFAULT_ZOOM = 0.8f;	// zoomed-in size, as a share of the size on Awake

		public bool isZooming;

		private Camera _camera;
		private float _normalSize;
		private float _fromSize;
		private float _toSize;
		private float _time;

		private void Awake()
		{
			_camera = GetComponent<Camera>();
			_normalSize = _camera.orthographicSize;
		}

		private void Update()
		{
			if (!isZooming)
				return;
			_time += Time.deltaTime;
			_camera.orthographicSize = Mathf.Lerp(_fromSize, _toSize, _time / ZOOM_TIME);
			if (_time >= ZOOM_TIME)
				isZooming = false;
		}

		public void ZoomInDefault()
		{
			ZoomTo(_normalSize * DEFAULT_ZOOM);
		}

		public void ZoomOut()
		{
			ZoomTo(_normalSize);
		}

		private void ZoomTo(float size)
		{
			_fromSize = _camera.orthographicSize;
			_toSize = size;
			_time = 0f;
			isZooming = true;
		}
	}
}
