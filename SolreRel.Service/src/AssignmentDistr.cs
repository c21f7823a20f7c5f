/*
 * Bundles an Assignment with two doubles and an AssignmentIBaseView into one serializable data
 * contract.
 */
using System.Runtime.Serialization;


namespace SolreRel.Service
{
    /// <summary>
    /// DataContract is opt-in, so only fields marked DataMember get serialized; all four here are.
    /// </summary>
    [DataContract]
    public class AssignmentDistr 
    {
        [DataMember]
        public Assignment DBAssignment;

        [DataMember]
        public double Y;

        [DataMember]
        public double Opacity;

        [DataMember]
        public AssignmentIBaseView AssignIBaseView;
    }
}
