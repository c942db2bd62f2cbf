/*
 * Pulls things toward this object within ForceRange: every object with the ObjectsTagName tag gets
 * a force on its rigidbody, listed cloths get an external acceleration and listed particle
 * emitters get a local velocity, each along the unit vector from the thing to this object scaled
 * by ForceSpeed. The same routine runs in one of four modes: every frame when Active, while the
 * right mouse button is held when OnMouseEvent, once when a collision begins, or every physics
 * step while a collider stays inside a trigger. Collision and trigger exits and releasing the
 * mouse button zero the cloth and particle effects; rigidbody forces are not undone.
 */
using Boo.Lang.Runtime;
using System;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[AddComponentMenu("Forces/Global/Spherical Force")]
public class SphericalForce : MonoBehaviour
{
    /// <summary>
    /// Checked first in Update; while it is true the mouse mode never runs.
    /// </summary>
    public bool Active = true;

    public bool OnMouseEvent;

    public bool OnCollision;

    public bool OnTrigger;

    /// <summary>
    /// The tag is looked up afresh on every call, so newly tagged objects are picked up without
    /// restarting.
    /// </summary>
    public string ObjectsTagName;

    public Cloth[] Cloths;

    public ParticleEmitter[] ParticleSystems;

    /// <summary>
    /// Inclusive radius around this object's position; also drawn as the selection gizmo.
    /// </summary>
    public float ForceRange = 1f;

    /// <summary>
    /// Multiplier for all three effects; a negative value flips the direction, so targets are
    /// pushed away.
    /// </summary>
    public float ForceSpeed = 1f;

    public virtual void Update()
    {
        if (Active) ActiveForce();
        else if (OnMouseEvent)
            FunctionOnMouse();

    }
    /// <summary>
    /// Shared routine behind Active mode; the collision and trigger handlers repeat the same three
    /// passes.
    /// </summary>
    public virtual void ActiveForce()
    {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(ObjectsTagName);
        Transform[] transforms = gameObjects.Select(go => go.transform).ToArray();

        int i = 0;

        float distance;

        for (; i < transforms.Length; i++)
        {
            distance = Vector3.Distance(transforms[i].position, transform.position);
            // A target at exactly ForceRange still counts as inside.
            if (distance <= ForceRange)
            {
                // Direction runs from the target to this object, so a positive ForceSpeed pulls
                // inward; a target sitting exactly on this position normalizes to zero and gets no
                // push.
                Vector3 direction = (transform.position - transforms[i].position).normalized;
                transforms[i].rigidbody.AddForce(direction * ForceSpeed);
            }
        }

        // Cloths and ParticleSystems may be left unassigned; each pass is skipped when its array
        // is null.
        if (!RuntimeServices.EqualityOperator(Cloths, null))
            for (int j = 0; j < Cloths.Length; j++)
            {
                distance = Vector3.Distance(Cloths[j].transform.position, transform.position);
                if (distance <= ForceRange)
                {
                    Vector3 direction = (transform.position - Cloths[j].transform.position).normalized;
                    // Subtracting a tenth of gravity adds a small lift: with gravity (0, -9.81, 0)
                    // the cloth gets +0.981 on y on top of the pull.
                    Cloths[j].externalAcceleration = direction * ForceSpeed - Physics.gravity / 10;
                }
                else
                {
                    // A cloth outside the range is cleared; the others keep their pull.
                    Cloths[j].externalAcceleration = Vector3.zero;

                }
            }

        if (!RuntimeServices.EqualityOperator(ParticleSystems, null))
            for (int l = 0; l < ParticleSystems.Length; l++)
            {
                // Emitters are driven by overwriting localVelocity rather than adding to it, so
                // out-of-range ones are reset to zero on each call.
                distance = Vector3.Distance(ParticleSystems[l].transform.position, transform.position);
                if (distance <= ForceRange)
                {
                    Vector3 direction = (transform.position - ParticleSystems[l].transform.position).normalized;
                    ParticleSystems[l].localVelocity = direction * ForceSpeed;
                }
                else
                    ParticleSystems[l].localVelocity = Vector3.zero;

            }

    }
    /// <summary>
    /// Mouse mode: button 1 is the right mouse button, polled separately for each of the three
    /// kinds of target.
    /// </summary>
    public virtual void FunctionOnMouse()
    {
        // Stays null unless the button is held; the next loop reads it only under the same check.
        Transform[] transforms = null;
        int i;
        float distance;
        if (Input.GetMouseButton(1))
        {
            GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(ObjectsTagName);
            transforms = gameObjects.Select(go => go.transform).ToArray();
        }

        if (Input.GetMouseButton(1))
        {
            for (i = 0; i < transforms.Length; i++)
            {
                distance = Vector3.Distance(transforms[i].position, transform.position);
                if (distance <= ForceRange)
                {
                    Vector3 direction = (transform.position - transforms[i].position).normalized;
                    transforms[i].rigidbody.AddForce(direction * ForceSpeed);
                }
            }
        }

        // While the button is held, cloths that leave the range keep their last acceleration; only
        // releasing the button clears every cloth.
        if (Input.GetMouseButton(1))
        {
            if (!RuntimeServices.EqualityOperator(Cloths, null))
                for (int j = 0; j < Cloths.Length; j++)
                {
                    distance = Vector3.Distance(Cloths[j].transform.position, transform.position);
                    if (distance <= ForceRange)
                    {
                        Vector3 direction = (transform.position - Cloths[j].transform.position).normalized;
                        Cloths[j].externalAcceleration = direction * ForceSpeed - Physics.gravity / 10;
                    }

                }

        }
        else
        {
            for (int k = 0; k < Cloths.Length; k++)
                Cloths[k].externalAcceleration = Vector3.zero;

        }

        // Unlike cloths, particle emitters are cleared both when out of range and when the button
        // is up, but only if the array is set.
        if (!RuntimeServices.EqualityOperator(ParticleSystems, null))
            if (Input.GetMouseButton(1))
            {
                for (int l = 0; l < ParticleSystems.Length; l++)
                {
                    distance = Vector3.Distance(ParticleSystems[l].transform.position, transform.position);
                    if (distance <= ForceRange)
                    {
                        Vector3 direction = (transform.position - ParticleSystems[l].transform.position).normalized;
                        ParticleSystems[l].localVelocity = direction * ForceSpeed;
                    }
                    else
                        ParticleSystems[l].localVelocity = Vector3.zero;

                }
            }
            else
            {
                for (int m = 0; m < ParticleSystems.Length; m++)
                    ParticleSystems[m].localVelocity = Vector3.zero;

            }

    }
    /// <summary>
    /// Fires once when a collision begins; the colliding object is not used, and every tagged
    /// object, cloth and emitter in range is affected, giving rigidbodies a single push.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (OnCollision)
        {
            GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(ObjectsTagName);
            Transform[] transforms = gameObjects.Select(go => go.transform).ToArray();

            int i = 0;

            float distance;

            for (; i < transforms.Length; i++)
            {
                distance = Vector3.Distance(transforms[i].position, transform.position);
                if (distance <= ForceRange)
                {
                    Vector3 direction = (transform.position - transforms[i].position).normalized;
                    transforms[i].rigidbody.AddForce(direction * ForceSpeed);
                }
            }

            if (!RuntimeServices.EqualityOperator(Cloths, null))
                for (int j = 0; j < Cloths.Length; j++)
                {
                    distance = Vector3.Distance(Cloths[j].transform.position, transform.position);
                    if (distance <= ForceRange)
                    {
                        Vector3 direction = (transform.position - Cloths[j].transform.position).normalized;
                        Cloths[j].externalAcceleration = direction * ForceSpeed - Physics.gravity / 10;
                    }
                    else
                    {
                        Cloths[j].externalAcceleration = Vector3.zero;
                    }
                }

            if (!RuntimeServices.EqualityOperator(ParticleSystems, null))
                for (int l = 0; l < ParticleSystems.Length; l++)
                {
                    distance = Vector3.Distance(ParticleSystems[l].transform.position, transform.position);
                    if (distance <= ForceRange)
                    {
                        Vector3 direction = (transform.position - ParticleSystems[l].transform.position).normalized;
                        ParticleSystems[l].localVelocity = direction * ForceSpeed;
                    }
                    else
                        ParticleSystems[l].localVelocity = Vector3.zero;

                }

        }

    }
    /// <summary>
    /// Clears cloth and particle effects when the contact ends; velocities the rigidbodies gained
    /// on enter remain.
    /// </summary>
    public virtual void OnCollisionExit(Collision collision)
    {
        if (OnCollision)
        {
            for (int l = 0; l < ParticleSystems.Length; l++)
                ParticleSystems[l].localVelocity = Vector3.zero;

            for (int i = 0; i < Cloths.Length; i++)
                Cloths[i].externalAcceleration = Vector3.zero;

        }

    }
    /// <summary>
    /// Reapplied every physics step while any collider stays in this object's trigger, so
    /// rigidbodies get a steady pull for as long as contact lasts; the staying collider itself is
    /// not singled out.
    /// </summary>
    public virtual void OnTriggerStay(Collider other)
    {
        if (OnTrigger)
        {
            GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(ObjectsTagName);
            Transform[] transforms = gameObjects.Select(go => go.transform).ToArray();

            int i = 0;

            float distance;

            for (; i < transforms.Length; i++)
            {
                distance = Vector3.Distance(transforms[i].position, transform.position);
                if (distance <= ForceRange)
                {
                    Vector3 direction = (transform.position - transforms[i].position).normalized;
                    transforms[i].rigidbody.AddForce(direction * ForceSpeed);
                }

            }

            if (!RuntimeServices.EqualityOperator(Cloths, null))
                for (int j = 0; j < Cloths.Length; j++)
                {
                    distance = Vector3.Distance(Cloths[j].transform.position, transform.position);
                    if (distance <= ForceRange)
                    {
                        Vector3 direction = (transform.position - Cloths[j].transform.position).normalized;
                        Cloths[j].externalAcceleration = direction * ForceSpeed - Physics.gravity / 10;
                    }
                    else
                    {
                        Cloths[j].externalAcceleration = Vector3.zero;

                    }

                }

            if (!RuntimeServices.EqualityOperator(ParticleSystems, null))
            {
                for (int l = 0; l < ParticleSystems.Length; l++)
                {
                    distance = Vector3.Distance(ParticleSystems[l].transform.position, transform.position);
                    if (distance <= ForceRange)
                    {
                        Vector3 direction = (transform.position - ParticleSystems[l].transform.position).normalized;
                        ParticleSystems[l].localVelocity = direction * ForceSpeed;
                    }
                    else
                        ParticleSystems[l].localVelocity = Vector3.zero;

                }

            }

        }

    }
    /// <summary>
    /// Leaving the trigger zeroes emitter velocity and cloth acceleration; tagged rigidbodies keep
    /// their motion.
    /// </summary>
    public virtual void OnTriggerExit(Collider other)
    {
        if (OnTrigger)
        {
            for (int l = 0; l < ParticleSystems.Length; l++)
                ParticleSystems[l].localVelocity = Vector3.zero;

            for (int i = 0; i < Cloths.Length; i++)
                Cloths[i].externalAcceleration = Vector3.zero;

        }

    }
    /// <summary>
    /// Editor-only visual: draws the ForceRange sphere in red while this object is selected.
    /// </summary>
    public virtual void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, ForceRange);
    }
    public virtual void Main()
    {
    }
}
