namespace NodeCanvas.Actions
{
    using UnityEngine;
    using NodeCanvas.Variables;

    /// <summary>
    /// Walks the character's NavMeshAgent toward the target at the character's move speed (stored
    /// in hundredths), stopping half its skill range short. Ends with failure when the target is
    /// gone; never ends on its own otherwise.
    /// </summary>
    [Category("@Custom/Movement")]
    [Name("Chase Target NavMesh")]
    public class ChaseTargetAction : ActionTask
    {
        public BBGameObject target;

        protected override string info
        {
            get { return "Chase " + target; }
        }

        protected override void OnExecute()
        {
            OnUpdate();
        }

        protected override void OnUpdate()
        {
            NavMeshAgent nav = agent.gameObject.GetComponent<NavMeshAgent>();
            FieldCharacterSystem fcs = agent.gameObject.GetComponent<FieldCharacterSystem>();
            if (target.value == null || nav == null || nav.enabled == false || fcs == null)
            {
                OnStop();
                EndAction(false);
                return;
            }

            nav.speed = fcs.GetMsSum() * 0.01f;
            nav.stoppingDistance = Mathf.Min(fcs.m_f_skill_range_x, fcs.m_f_skill_range_z) * 0.5f;
            nav.SetDestination(target.value.transform.position);
        }

        protected override void OnStop()
        {
            NavMeshAgent nav = agent.gameObject.GetComponent<NavMeshAgent>();
            if (nav != null && nav.enabled)
                nav.ResetPath();
        }
    }
}
