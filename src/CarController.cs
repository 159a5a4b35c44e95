/*
 * Lets the player tune a car at runtime from an in-game panel. Each frame, Update compares the
 * panel's text with a fixed set of commands that set a handling mode, switch the lights, recolour
 * the body, or trigger the cash and info actions. Update only stores the mode number. OnGUI
 * applies it, reconfiguring all four wheel colliders through SetupWheel and ApplyFriction on every
 * GUI call once a mode is set. The mass slider writes carmass, which Update copies onto the car's
 * rigidbody, while collisions and the cash command raise the money shown on the panel.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CarController : MonoBehaviour
{
    public WheelCollider FrontLeftWheel;

    public WheelCollider FrontRightWheel;

    public WheelCollider BackLeftWheel;

    public WheelCollider BackRightWheel;

    public GameObject car;

    public GameObject carbody;

    public GameObject carlights;

    public Texture background;

    public GUIStyle stylefont1;

    public GUIStyle stylefont2;

    public GUIStyle stylearea;

    public Material[] sharedMaterials;

    public GameObject carcamera;

    private int money;

    private int screenOpen;

    private int mode;

    private int carmass;

    private string AreaText;

    public Color white;

    public Color magenta;

    public Color blue;

    public Color cyan;

    public Color black;

    public Color green;

    public Color yellow;

    public Color orange;

    public Color red;

    public Color grey;

    /// <summary>
    /// These fields are private and not serialized, so these starting values hold: 250 cash, a mass
    /// of 2150 that Update pushes to the rigidbody on the first frame, and the prompt shown in the
    /// text area.
    /// </summary>
    public CarController()
    {
        this.money = 250;
        this.carmass = 2150;
        this.AreaText = "Please write your command";
    }

    /// <summary>
    /// A command must match the text exactly, case included. The text is not cleared after a match,
    /// so a matching command runs again and prints every frame until the text is edited. Only
    /// "!money" and "!info" replace the text themselves.
    /// </summary>
    public virtual void Update()
    {
        if (this.screenOpen == 0 && Input.GetKeyDown("m"))
            this.screenOpen = 1;
        // The slider in OnGUI only changes carmass, and this line is what moves it onto the
        // physics body. The mass label can therefore lag the slider by up to one frame.
        this.car.rigidbody.mass = this.carmass;
        if (this.AreaText == "/mode standart")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.mode = 1;
        }

        if (this.AreaText == "/mode drift")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.mode = 2;
        }

        if (this.AreaText == "/mode lowrider")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.mode = 3;
        }

        if (this.AreaText == "/mode ice")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.mode = 4;
        }

        if (this.AreaText == "/light off")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.carlights.SetActiveRecursively(false);
        }

        if (this.AreaText == "/light on")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.carlights.SetActiveRecursively(true);
        }

        if (this.AreaText == "/color red")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            // Index 1 needs the body renderer to have at least two materials. Writing to a shared
            // material changes every renderer that uses it, not only this car.
            this.carbody.renderer.sharedMaterials[1].color = this.red;
        }

        if (this.AreaText == "/color green")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.carbody.renderer.sharedMaterials[1].color = this.green;
        }

        if (this.AreaText == "/color black")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.carbody.renderer.sharedMaterials[1].color = this.black;
        }

        if (this.AreaText == "/color grey")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.carbody.renderer.sharedMaterials[1].color = this.grey;
        }

        if (this.AreaText == "/color blue")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.carbody.renderer.sharedMaterials[1].color = this.blue;
        }

        if (this.AreaText == "/color yellow")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.carbody.renderer.sharedMaterials[1].color = this.yellow;
        }

        if (this.AreaText == "/color cyan")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.carbody.renderer.sharedMaterials[1].color = this.cyan;
        }

        if (this.AreaText == "/color magenta")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.carbody.renderer.sharedMaterials[1].color = this.magenta;
        }

        if (this.AreaText == "/color white")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.carbody.renderer.sharedMaterials[1].color = this.white;
        }

        if (this.AreaText == "/color orange")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            this.carbody.renderer.sharedMaterials[1].color = this.orange;
        }

        if (this.AreaText == "/color clear")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            // Color.clear has zero alpha, so how the body then looks depends on the material's
            // shader.
            this.carbody.renderer.sharedMaterials[1].color = Color.clear;
        }

        if (this.AreaText == "!money")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            // TimeCash replaces the text at once, so "!money" starts one coroutine.
            this.StartCoroutine(this.TimeCash());
        }

        if (this.AreaText == "!info")
        {
            MonoBehaviour.print("wpisales" + this.AreaText);
            // Replacing the command text stops "!info" from matching again on the next frame.
            this.AreaText = "PROJECT CREATED BY JOHN SAMPLE || SKYPE: SAMPLE.USER || EMAIL: USER@MAIL.EXAMPLE || SITE: STUDIO.EXAMPLE || GG: 00000000 || SEPTEMBER 2012";
        }
    }

    /// <summary>
    /// Unity can call OnGUI several times per frame, once per GUI event, so the wheel setup below
    /// may run more than once per frame.
    /// </summary>
    public virtual void OnGUI()
    {
        // screenOpen is 0 while the screen is closed and 1 while it is open. The "m" key in Update
        // and this button both open it.
        if (this.screenOpen == 0 && GUI.Button(new Rect(0, 5, 100, 20), "Open", this.stylefont1))
            this.screenOpen = 1;
        if (this.screenOpen == 1)
        {
            ((CarCamera)this.carcamera.GetComponent(typeof(CarCamera))).enabled = false;
            GUI.DrawTexture(new Rect(-159, -20, 800, 480), this.background, ScaleMode.ScaleToFit, true, 0);
            GUI.Label(new Rect(390, 250, 100, 50), "SPEED: " + CarEngine.speed, this.stylefont1);
            this.AreaText = GUI.TextArea(new Rect(25, 25, 330, 18), this.AreaText, this.stylearea);
            GUI.Label(new Rect(40, 200, 100, 30), "Mass", this.stylefont1);
            // The slider's top is 3000 and its bottom 600. Its float value is truncated by the
            // cast, so 1234.9 becomes 1234.
            this.carmass = (int)GUI.VerticalSlider(new Rect(10, 200, 30, 60), this.carmass, 3000f, 600f);
            GUI.Label(new Rect(40, 220, 100, 30), this.car.rigidbody.mass.ToString(), this.stylefont1);
            GUI.Label(new Rect(20, 120, 90, 50), "Cash:" + this.money, this.stylefont1);
            if (GUI.Button(new Rect(380, 25, 50, 50), "CLEAR", this.stylefont1))
                this.AreaText = string.Empty;
            if (GUI.Button(new Rect(400, 120, 90, 50), "CONTACT", this.stylefont1))
                Application.OpenURL("http://studio.example/contact.htm");
            if (GUI.Button(new Rect(198, 240, 50, 50), "EXIT", this.stylefont1))
            {
                ((CarCamera)this.carcamera.GetComponent(typeof(CarCamera))).enabled = true;
                this.screenOpen = 0;
            }
        }

        // mode stays 0 until a "/mode" command is typed, so until then the wheels keep their own
        // settings. Once a mode is set, it is reapplied on every call, which overwrites any other
        // change to these wheel values.
        if (this.mode == 1)
        {
            this.SetupWheel(this.FrontLeftWheel, 1.2f, 5500f, 20f, 0f, 20000f);
            this.SetupWheel(this.FrontRightWheel, 1.2f, 5500f, 20f, 0f, 20000f);
            this.SetupWheel(this.BackLeftWheel, 1.2f, 5500f, 20f, 0f, 20000f);
            this.SetupWheel(this.BackRightWheel, 1.2f, 5500f, 20f, 0f, 20000f);
        }

        // Drift gives the front wheels a sideways extremum of 2000 and the rear wheels only 400,
        // so the rear loses side grip first.
        if (this.mode == 2)
        {
            this.SetupWheel(this.FrontLeftWheel, 1f, 5500f, 20f, 0f, 2000f);
            this.SetupWheel(this.FrontRightWheel, 1f, 5500f, 20f, 0f, 2000f);
            this.SetupWheel(this.BackLeftWheel, 1f, 5500f, 20f, 0f, 400f);
            this.SetupWheel(this.BackRightWheel, 1f, 5500f, 20f, 0f, 400f);
        }

        // Lowrider gives the front wheels a softer spring of 1000 with no damping and a target
        // position of 5, while the rear wheels keep the standard values.
        if (this.mode == 3)
        {
            this.SetupWheel(this.FrontLeftWheel, 1.2f, 1000f, 0f, 5f, 20000f);
            this.SetupWheel(this.FrontRightWheel, 1.2f, 1000f, 0f, 5f, 20000f);
            this.SetupWheel(this.BackLeftWheel, 1.2f, 5500f, 20f, 0f, 20000f);
            this.SetupWheel(this.BackRightWheel, 1.2f, 5500f, 20f, 0f, 20000f);
        }

        // Ice cuts the sideways extremum to 20 on all four wheels, compared with 20000 in the
        // standard mode.
        if (this.mode == 4)
        {
            this.SetupWheel(this.FrontLeftWheel, 1.2f, 5500f, 20f, 0f, 20f);
            this.SetupWheel(this.FrontRightWheel, 1.2f, 5500f, 20f, 0f, 20f);
            this.SetupWheel(this.BackLeftWheel, 1.2f, 5500f, 20f, 0f, 20f);
            this.SetupWheel(this.BackRightWheel, 1.2f, 5500f, 20f, 0f, 20f);
        }
    }

    /// <summary>
    /// Radius 0.55 and suspension distance 0.4 are the same in every mode, so only the arguments
    /// differ between modes.
    /// </summary>
    private void SetupWheel(WheelCollider wheel, float mass, float spring, float damper, float targetPosition, float sidewaysExtremumValue)
    {
        wheel.mass = mass;
        wheel.radius = 0.55f;
        wheel.suspensionDistance = 0.4f;
        // JointSpring is a struct, so the suspension is copied, edited, and assigned back as a
        // whole. The change reaches the collider only through that assignment.
        JointSpring suspension = wheel.suspensionSpring;
        suspension.spring = spring;
        suspension.damper = damper;
        suspension.targetPosition = targetPosition;
        wheel.suspensionSpring = suspension;
        // Forward grip is always 20000, so the modes differ only in sideways grip and suspension.
        wheel.forwardFriction = this.ApplyFriction(wheel.forwardFriction, 20000f);
        wheel.sidewaysFriction = this.ApplyFriction(wheel.sidewaysFriction, sidewaysExtremumValue);
    }

    /// <summary>
    /// The curve arrives as a copy, and the edited copy is returned. The caller must assign it back
    /// for the change to reach the wheel.
    /// </summary>
    private WheelFrictionCurve ApplyFriction(WheelFrictionCurve curve, float extremumValue)
    {
        curve.extremumSlip = 1f;
        curve.extremumValue = extremumValue;
        curve.asymptoteSlip = 2f;
        curve.asymptoteValue = 10000f;
        curve.stiffness = 1f;
        return curve;
    }

    /// <summary>
    /// Each run adds 100 once, so 250 becomes 350. After that it waits 0.1 seconds before
    /// finishing.
    /// </summary>
    public virtual IEnumerator TimeCash()
    {
        this.money += 100;
        this.AreaText = "!moneystop";
        yield return new WaitForSeconds(0.1f);
        this.money += 0;
    }

    /// <summary>
    /// Draws each contact normal as a white ray, which is visible only in the Scene view.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
            Debug.DrawRay(contact.point, contact.normal, Color.white);
        // Only objects on layer 8 pay out, and only when the relative speed is strictly above 4. A
        // hit at 5 adds 7, while a hit at exactly 4 adds nothing. Each collision entry pays at
        // most once.
        if (collision.gameObject.layer == 8)
            if (collision.relativeVelocity.magnitude > 4)
                this.money += 7;
    }
}
