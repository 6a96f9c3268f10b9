namespace BeldeRen.DIN13370Calculator
{
    /// <summary>
    /// Calculator for 2018
    /// </summary>
    public class Calculator13370LowerCompletion2018 : Calculator13370LowerCompletion
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Calculator13370LowerCompletion2018()
        {
        }        
    }
}
