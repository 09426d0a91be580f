-- The highscores the submit screen saves and the high-score board reads.
CREATE DATABASE IF NOT EXISTS Pacmanish;
USE Pacmanish;
CREATE TABLE IF NOT EXISTS Highscores (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	PlayerName VARCHAR(64) NOT NULL,
	Score FLOAT NOT NULL,
	Time FLOAT NOT NULL
);
