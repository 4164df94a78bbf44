/*
 * A merchant record as registration sends it and sign-in returns it. It holds a name and
 * description for each language, the contact person's details, and the legal and tax identifiers.
 */
namespace MelviRia.DTOs
{
    public class MerchantDTO
    {
        public int ID { get; set; }

        public int CategoryID { get; set; }

        public string Name { get; set; }

        public string NameEn { get; set; }

        public string NameFr { get; set; }

        public string Description { get; set; }

        public string DescriptionEn { get; set; }

        public string DescriptionFr { get; set; }

        public string CommercialRegister { get; set; }

        public string ContactPerson { get; set; }

        public string ContactPersonMail { get; set; }

        public string ContactPersonPhone { get; set; }

        public string ContactPersonRole { get; set; }

        public string HashedPassword { get; set; }

        public string LogoURL { get; set; }

        public string PostalCode { get; set; }

        public string TaxCardNumber { get; set; }

        public string TaxRegisterationNumber { get; set; }

        public string Website { get; set; }
    }
}
