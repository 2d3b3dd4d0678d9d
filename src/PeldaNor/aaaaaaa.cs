namespace PeldaNor {
}
