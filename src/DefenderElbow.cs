using UnityEngine;

/// <summary>
/// A body-part hitbox that starts out disabled; it draws its bounds in blue for debugging while
/// enabled.
/// </summary>
public class DefenderElbow : Body
{
    protected override void Awake()
    {
        base.Awake();
        // Set after base.Awake so this off-by-default value is not overwritten by the base setup.
        m_DefaultEnabled = false;
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        if (Enabled)
            DebugDraw.DrawBound(GetComponent<Collider>().bounds, Color.blue);
    }
}
