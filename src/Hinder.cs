/*
 * Subclasses BaseObject with empty Start and Update methods, adding no behaviour of its own.
 */
using UnityEngine;

public class Hinder : BaseObject {

    void Start() {

    }

    void Update() {

    }
}
