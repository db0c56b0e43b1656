namespace SalonDB
{
    /// <summary>
    /// Values follow declaration order, so reordering changes each member's number.
    /// </summary>
    public enum Gender
    {
        /// <summary>Male: 0</summary>
        Male,
      
        /// <summary>Female: 1</summary>
        Female
    }
}
