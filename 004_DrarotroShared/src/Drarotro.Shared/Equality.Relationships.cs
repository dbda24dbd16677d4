namespace Drarotro
{
    public static partial class Equality
    {
        public static bool areRelationshipsEqual(Relationship r1, Relationship r2) => r1.RelationshipNumber == r2.RelationshipNumber && r1.PredActivityNumber == r2.PredActivityNumber && r1.SuccActivityNumber == r2.SuccActivityNumber && r1.RelationshipTypeValue == r2.RelationshipTypeValue && r1.LagValue == r2.LagValue;
    }
}
