/*
 * Declares an empty class whose constructor does no work.
 */
using UnityEngine;

public class Events  {

    public Events() {

    }
}
