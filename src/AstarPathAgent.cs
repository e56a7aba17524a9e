/*
 * Class with only an empty public constructor; it keeps no state and has no other members, though
 * it imports the RAIN navigation and Pathfinding namespaces.
 */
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

using Pathfinding;

public class AstarPathAgent {



	public AstarPathAgent() {
	}
}
