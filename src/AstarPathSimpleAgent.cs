/*
 * Declares a class with no members at all; it can be created with new but carries no data or
 * behaviour.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;
using RAIN.Entities;
using RAIN.Entities.Basic;
using RAIN.Entities.Aspects;
using RAIN.Representation;
using RAIN.Animation;
using RAIN.Navigation;
using RAIN.Navigation.Agents;
using RAIN.Navigation.Agents.Movements;
using RAIN.Navigation.Graph;
using RAIN.Navigation.Targets;
using RAIN.Navigation.Threading;
using RAIN.Navigation.Pathfinding;
using RAIN.Navigation.Surfaces;
using RAIN.Navigation.NavMesh;
using RAIN.Serialization;


public class AstarPathSimpleAgent {
	
	
	

}
