using UnityEngine;

public class TouchSpinObject : MonoBehaviour 
{
    #region Private & Serialized variables

    private bool _canRotate;
    private Transform _cachedTransform;

    [SerializeField]
    private float _speed = 0.1f;

    #endregion


    # region Properties

    public bool CanRotate
    {
        get { return _canRotate; }
        private set {_canRotate = value; }
    }

    #endregion


    #region Monobehaviour functions

    private void Start()
    {
        _cachedTransform = transform;
    }


    // Update is called once per frame
    void Update () 
    {
        // Only the first touch is read; its phase drives press, drag and release.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            switch (Input.GetTouch(0).phase)
            {
                case TouchPhase.Began:
                    // Rotation arms only when the touch starts on this object.
                    if (VerifyTouch(touch))
                        CanRotate = true;
                    break;

                case TouchPhase.Moved:
                    if (CanRotate)
                        RotateObject(touch);
                    break;

                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    // Lifting or cancelling the touch disarms rotation until the next press on it.
                    CanRotate = false;
                    break;
            }
        }
    }

    #endregion


    #region Private TouchSpinObject functions

    private bool VerifyTouch(Touch touch)
    {
        Ray ray = Camera.main.ScreenPointToRay(touch.position);

        // A box collider is added on demand so the raycast can hit this object.
        if (GetComponent<Collider>() == null)
        //If there is no collider attached to this gameobject
        {
            gameObject.AddComponent(typeof(BoxCollider));                       //Add the collider we need
        }

        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        //If the ray hits something
        {
            // The nearest hit must be this object; anything in front blocks the spin.
            if (hit.collider.gameObject == gameObject)                          //And that something is this gameobject
                return true;
        }

        return false;
    }

    
    void RotateObject(Touch touch)
    {
        // Horizontal drag spins about world up; 10 pixels right at speed 0.1 turns -1 degree.
        _cachedTransform.Rotate(new Vector3(0, -touch.deltaPosition.x, 0) *_speed, Space.World);
    }

    #endregion
}
