/* Stand-in for the vendor's registration module runbprgcomm.dll: it always refuses. */
int BPRGCOMM(int productID)
{
    (void)productID;
    return 0;
}
