using UnityEngine;

public class smoothRotations : MonoBehaviour {

    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }

    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;
    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -60F;
    public float maximumY = 60F;
    public float speed = 1F;
    public float speed_zoomed = 0.06f;
    public float smoothTime = 0.3F;

    public float minRotY=-50;
    public float maxRoty=50;

    public float minRotx = -30;
    public float maxRotx = 30;

    private float rotationY;
    private float rotationX;

    public float rotx;
    private float roty;

    private float xSmooth;
    private float ySmooth;
    private float xVelocity;
    private float yVelocity;
    bool isZoomed = false;
    Ray ray;
    RaycastHit hit;


    // Use this for initialization
    void Start ()
    {
        // Update writes (-ySmooth, -xSmooth), so yaw seeds xSmooth and pitch ySmooth, both negated.
        // localEulerAngles reads 0 to 360, so a start pitch of -10 reads as 350: DeltaAngle turns it
        // back to -10. rotx and roty start at 0, so the view eases toward zero after loading.
        xSmooth = -Mathf.DeltaAngle (0, transform.localEulerAngles.y);
        ySmooth = -Mathf.DeltaAngle (0, transform.localEulerAngles.x);
    }

    void HandleZoomButton_Clicked_Event()
    {
        isZoomed = !isZoomed;
    }

    // Update is called once per frame
    void Update ()
    {
        // zoom sets this to 0.5 normally and 0.3 in the scope.
        speed = Constants.senstivity;
			if(Input.touchCount>0 && !Constants.gamepause && !Constants.gamecomplete && !Constants.gameover)
			{
				for(int i =0; i<Input.touchCount; i++)
				{
					Touch t = Input.GetTouch(i);
					ray = Camera.main.ScreenPointToRay (t.position);
					// Every finger adds its own delta, so two fingers turn twice as fast. Only
					// pitch is clamped; yaw is unlimited.
					rotx=rotx - t.deltaPosition.x*speed;
					roty=roty + t.deltaPosition.y*speed ;
					roty = Mathf.Clamp(roty, minRotY, maxRoty);
				}
			}
            // Runs even while paused, so the view still settles on the last target.
            xSmooth = Mathf.SmoothDamp(xSmooth, rotx, ref xVelocity, smoothTime);
            ySmooth = Mathf.SmoothDamp(ySmooth, roty, ref yVelocity, smoothTime);

            // Both are negated so a right or upward drag turns the view right or up.
            transform.localEulerAngles = new Vector3(-ySmooth, -xSmooth, 0);
    }
	
	
}
