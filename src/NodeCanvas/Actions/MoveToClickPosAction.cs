namespace NodeCanvas.Actions
{
    using UnityEngine;
    using NodeCanvas.Variables;

    /// <summary>
    /// Walks the character's NavMeshAgent to the position (read every frame, so a new click turns
    /// it) at the character's move speed; the walk stops when the state is left.
    /// </summary>
    [Category("@Custom/Movement")]
    [Name("Move To Click Position NavMesh")]
    public class MoveToClickPosAction : ActionTask
    {
        public BBVector position;

        protected override string info
        {
            get { return "Move to " + position; }
        }

        protected override void OnExecute()
        {
            OnUpdate();
        }

        protected override void OnUpdate()
        {
            NavMeshAgent nav = agent.gameObject.GetComponent<NavMeshAgent>();
            FieldCharacterSystem fcs = agent.gameObject.GetComponent<FieldCharacterSystem>();
            if (nav == null || nav.enabled == false || fcs == null)
            {
                EndAction(false);
                return;
            }

            nav.speed = fcs.GetMsSum() * 0.01f;
            nav.stoppingDistance = 0f;
            nav.SetDestination(position.value);
        }

        protected override void OnStop()
        {
            NavMeshAgent nav = agent.gameObject.GetComponent<NavMeshAgent>();
            if (nav != null && nav.enabled)
                nav.ResetPath();
        }
    }
}
