/*
 * Event progress with no behavior beyond its EventProgress base.
 */
using UnityEngine;
using UnityEngine.UI;



public class _EventProgress1027 : EventProgress
{

}
