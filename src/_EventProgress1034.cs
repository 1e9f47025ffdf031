/*
 * Event item with no behavior beyond its EventItem base.
 */
using UnityEngine;
using UnityEngine.UI;



public class _EventProgress1034 : EventItem
{

}
