/*
 * Sets the UI camera's viewport to the screen area between two world markers, as the main camera
 * sees them. TrLeft gives the origin and the absolute differences give the size. For example,
 * markers at viewport points (0.2, 0.1) and (0.8, 0.6) give the rect (0.2, 0.1, 0.6, 0.5).
 */
using UnityEngine;

public class CSCameraViewPort : MonoBehaviour {

    public Camera uiCamera;

    public Transform TrLeft, TrRight;

    void Start() {
        Vector3 _v3 = Camera.mainCamera.WorldToViewportPoint(TrLeft.position);
        Vector3 _v32 = Camera.mainCamera.WorldToViewportPoint(TrRight.position);

        float _x = _v3.x;
        float _y = _v3.y;
        float _w = Mathf.Abs(_v32.x - _v3.x);
        float _h = Mathf.Abs(_v32.y - _v3.y);

        _x = Mathf.Clamp(_x, 0, 1);
        _y = Mathf.Clamp(_y, 0, 1);
        _w = Mathf.Clamp(_w, 0, 1);
        _h = Mathf.Clamp(_h, 0, 1);

        print("x " + _x.ToString() + "  y " + _y + " w  " + _w + "h  " + _h);

        uiCamera.rect = new Rect(_x, _y, _w, _h);



    }


}
