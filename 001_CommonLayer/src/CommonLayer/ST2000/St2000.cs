/*
 * A plain value struct of public fields. PersonFoodRez is an untyped ArrayList.
 */
using System.Collections;

namespace ST2000
{
    public struct person
    {
        public string Validcart;
        public ArrayList PersonFoodRez;
        public string personfoodAccess;
        public string SendPocket;
        public string PERNO;
    }
}
