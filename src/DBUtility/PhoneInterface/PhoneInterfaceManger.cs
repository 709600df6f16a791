namespace DBUtility.PhoneInterface
{
    public static class PhoneInterfaceManger
    {
        /// <summary>
        /// The interface of an edition; one implementation serves every edition.
        /// </summary>
        public static BasePhoneInterface getPhoneInterfaceVersion(string EditionName)
        {
            return new BasePhoneInterface();
        }
    }
}
